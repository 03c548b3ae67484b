/*
 * Turns a grid dashboard widget into JSON for the client. GetData calls GetGridDataOnDemand, which
 * finds the widget's report and applies viewer or default sorting and column filters.
 * GetGridControlData then fetches the rows through DashboardDataProcessor and post-processes them:
 * date columns, null and blank labels, column definitions, bar ranges, rule colour cells and
 * colour-saturation markers. The column list, bar ranges, number formats and saturation names come
 * back through out parameters into instance fields, which GetData packs with KPI ranges and rules
 * into ConfigInfo, alongside Data, optional FormattedData and DynamicData. Server and client match
 * columns by one normalised key: uppercase, spaces removed, and every character other than
 * letters, digits, '_' and '#' stripped.
 */
#region Namespace
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Media;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker;
using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl;
using Syncfusion.DashboardService.Model;
using Syncfusion.DashboardService.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Schema;
#endregion
namespace Syncfusion.DashboardService.DashboardWidgets
{
    /// <summary>
    /// Specifies the Grid Widget
    /// </summary>
    public class GridWidget : IFactory
    {
        #region Fields

        /// <summary>
        /// Contains the Bar Data
        /// </summary>
        private Dictionary<string, object> barData;

        /// <summary>
        /// Contains the Formatted data
        /// </summary>
        private Dictionary<string, object> formattedColumns;

        /// <summary>
        /// Contains the Color Saturation
        /// </summary>
        private List<string> colourSaturationColumns;

        /// <summary>
        /// Contains the Grid Column Properties
        /// </summary>
        private List<GridColumnProp> columnList;

        /// <summary>
        /// Contains the data table with custom date formatted values
        /// </summary>
        private DataTable FormatDatasource;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="GridWidget"/> class.
        /// </summary>
        public GridWidget()
        {
            // Virtual scrolling is on by default, with the first window from Start 1 to End 51 and
            // 50 rows per page. GetGridDataOnDemand hands these settings to the data processor
            // before the fetch, then reads IsFromVirtualScrolling and TotalCount back from them.
            this.VirtualScrollingSettings = new ControlVirtualScrollingSettings();
            this.VirtualScrollingSettings.CountPerPage = 50;
            this.VirtualScrollingSettings.Start = 1;
            this.VirtualScrollingSettings.End = 51;
            this.VirtualScrollingSettings.IsVirtualScrolling = true;
            // The settings object is created here so GetGridDataOnDemand can read SortData and
            // AllowFilterData without a null check. Those two lists may still be null, and
            // MeasureSortandAllowFilterProcess then skips them.
            this.AllowFilterSettings = new AllowFilterSettings();
        }

        /// <summary>
        /// Gets or sets the DashboardItem reference.
        /// </summary>
        /// <value>The DashboardItem reference.</value>
        public DashboardItem DashboardItem { get; set; }

        /// <summary>
        /// Gets or sets the FilterPanelComboBox .
        /// </summary>
        /// <value>The FilterPanelComboBox.</value>
        public FilterPanelComboBox FilterPanelComboBox { get; set; }

        /// <summary>
        /// Gets or sets the FilterPanelCheckBox .
        /// </summary>
        /// <value>The FilterPanelCheckBox.</value>
        public FilterPanelCheckBox FilterPanelCheckBox { get; set; }

        /// <summary>
        /// Gets or sets the FilterPanelDatePicker .
        /// </summary>
        /// <value>The FilterPanelDatePicker.</value>
        public FilterPanelDatePicker FilterPanelDatePicker { get; set; }

        /// <summary>
        /// Gets or sets the FilterPanelSlider .
        /// </summary>
        /// <value>The FilterPanelSlider.</value>
        public FilterPanelSlider FilterPanelSlider { get; set; }

        /// <summary>
        /// Gets or sets the FilterPanelListBox .
        /// </summary>
        /// <value>The FilterPanelListBox.</value>
        public FilterPanelListbox FilterPanelListBox { get; set; }

        /// <summary>
        /// Gets or sets the VirtualScrollingSettings .
        /// </summary>
        /// <value>The VirtualScrollingSettings.</value>
        public ControlVirtualScrollingSettings VirtualScrollingSettings { get; set; }

        /// <summary>
        /// Gets or sets the ControlDrilldownSettings .
        /// </summary>
        /// <value>The ControlDrilldownSettings.</value>
        public ControlDrilldownSettings ControlDrilldownSettings { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is load.
        /// </summary>
        /// <value><c>true</c> if this instance is load; otherwise, <c>false</c>.</value>
        public bool IsLoad { get; set; }
        
        /// <summary>
        /// Gets or sets the DashboardDataProcessor.
        /// </summary>
        /// <value>The DashboardDataProcessor.</value>
        public DashboardDataProcessor DashboardDataProcessor { get; set; }

        /// <summary>
        /// Gets or sets the AllowFilterSettings.
        /// </summary>
        /// <value>The AllowFilterSettings.</value>
        public AllowFilterSettings AllowFilterSettings
        {
            // Holds the viewer's grid sort and column-filter requests. GetGridControlData passes
            // them on only on the virtual-scrolling path, so a non-virtual request ignores them.
            get;
            set;
        }

        #region Methods

        /// <summary>
        /// Gets the grad color.
        /// </summary>
        /// <param name="light">Color hex code for min value of grad color filling</param>
        /// <param name="dark">Color hex code for max value of grad color filling</param>
        /// <param name="coefficient">grad color filling co efficient variation from range by 0 to 1</param>
        /// <returns>color in double format</returns>
        public static string GetGradColor(string light, string dark, double coefficient)
        {
            // Channels are read at fixed offsets 3, 5 and 7, so each colour is expected as '#'
            // followed by eight hex digits, the first pair being skipped. For example '#FF3366CC'
            // gives red 0x33, green 0x66 and blue 0xCC. A shorter string makes Substring throw.
            byte lightRed = Convert.ToByte(int.Parse(light.Substring(3, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
            byte lightGreen = Convert.ToByte(int.Parse(light.Substring(5, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
            byte lightblue = Convert.ToByte(int.Parse(light.Substring(7, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));

            byte darkRed = Convert.ToByte(int.Parse(dark.Substring(3, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
            byte darkGreen = Convert.ToByte(int.Parse(dark.Substring(5, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
            byte darkblue = Convert.ToByte(int.Parse(dark.Substring(7, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));

            // Only the lower bound of the coefficient is enforced here. A value above 1 is left to
            // the per-channel clamp further down, so it ends at the dark colour or beyond it
            // within 0..255.
            if (coefficient < 0)
            {
                coefficient = 0;
            }

            // Each channel is interpolated linearly from the light colour (coefficient 0) towards
            // the dark colour (coefficient 1). The result can fall outside 0 to 255 and is
            // clamped below.
            double red = lightRed + (coefficient * (darkRed - lightRed));
            double green = lightGreen + (coefficient * (darkGreen - lightGreen));
            double blue = lightblue + (coefficient * (darkblue - lightblue));

            // Worked example: light '#FFFFFFFF', dark '#FF000000' and coefficient 0.5 give 255 +
            // 0.5 × (0 − 255) = 127.5 per channel. Math.Round rounds half to even, making that
            // 128, so the result is '#808080'.
            byte redf = Convert.ToByte(Math.Round(Math.Min(byte.MaxValue, Math.Max((byte)0, red))));
            byte greenf = Convert.ToByte(Math.Round(Math.Min(byte.MaxValue, Math.Max((byte)0, green))));
            byte bluef = Convert.ToByte(Math.Round(Math.Min(byte.MaxValue, Math.Max((byte)0, blue))));

            // Color.ToString() yields '#AARRGGBB'. Dropping the first three characters removes '#'
            // and the alpha pair, and '#' is put back, so callers receive a six-digit '#RRGGBB'
            // string.
            return '#' + Color.FromRgb(redf, greenf, bluef).ToString().Substring(3);
        }

        /// <summary>
        /// Gets the column width.
        /// </summary>
        /// <param name="controlWidth">Width of the control.</param>
        /// <param name="templateColumn">Collection of exist collection with changed template </param>
        /// <param name="columnCount">collection of the grid columns count</param>
        /// <returns>Computed Column width</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public static object GetColumnWidth(double controlWidth, List<ConditionalFormatSettings> templateColumn, int columnCount)
        {
            // A non-positive control width skips the calculation and returns the fixed width 100
            // as a boxed int. Otherwise the result is a boxed decimal rounded to a whole number.
            if (controlWidth > 0)
            {
                int columnCountCalc = columnCount;
                // 30 is reserved up front, and another 30 for each colour-saturation rule. This
                // matches the 30-wide marker columns that ColorSaturationProperties inserts at the
                // front of the column list.
                double availableWidth = controlWidth - 30;

                if (templateColumn != null && templateColumn.Count > 0)
                {
                    if (templateColumn != null)
                    {
                        // Each template with a GridTemplateColumn becomes a delta column and so
                        // adds one to the number of columns sharing the width. Example: width 250,
                        // 4 schema columns, one delta template and one saturation rule give (250 −
                        // 30 − 30) / 5 = 38.
                        foreach (ConditionalFormatSettings item in templateColumn)
                        {
                            if (item.GridTemplateColumn != null)
                            {
                                columnCountCalc++;
                            }

                            if (item.ConditionalFormats != null && item.ConditionalFormats.ColumnConditionalFormats != null && item.ConditionalFormats.ColumnConditionalFormats.Count > 0)
                            {
                                foreach (ColumnConditionalFormat exitColumn in item.ConditionalFormats.ColumnConditionalFormats)
                                {
                                    if (exitColumn.FormatType == ConditionalFormatType.ColorSaturation)
                                    {
                                        availableWidth = availableWidth - 30;
                                    }
                                }
                            }
                        }
                    }
                }

                double columnWith = availableWidth / columnCountCalc;
                // Math.Round on a decimal rounds half to even, so 37.5 becomes 38 and 38.5 also
                // becomes 38. Callers call this once per column with the same arguments, so every
                // column gets the same width.
                return Math.Round((decimal)columnWith, 0);
            }

            return 100;
        }

        /// <summary>
        /// Adds the delta column schema to the current report.
        /// </summary>
        /// <param name="gridSchema">The grid schema.</param>
        /// <param name="templateColumn">The template column.</param>
        /// <param name="currentReport">The current report.</param>
        /// <param name="connectionType">Type of the connection.</param>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public static void AddDeltaSchema(List<SchemaInfo> gridSchema, List<ConditionalFormatSettings> templateColumn, RelationalReport currentReport, ConnectionProviderType connectionType)
        {
            // Only templates with a GridTemplateColumn define delta columns. They are keyed by the
            // mapped column's unique name, so two such templates mapping the same column make
            // ToDictionary throw.
            var kpiColumns = templateColumn.Where(i => i.GridTemplateColumn != null).Select(j => new KeyValuePair<string, ColumnTemplateSettings>(j.MappingColumnDetails.UniqueColumnName, j.GridTemplateColumn)).ToDictionary(t => t.Key, t => t.Value);
            if (kpiColumns.Count > 0)
            {
                foreach (KeyValuePair<string, ColumnTemplateSettings> column in kpiColumns)
                {
                    // Both the actual and the target measure must already be in gridSchema.
                    // FirstOrDefault returns null for a missing one, and reading its Key on the
                    // next lines then throws.
                    SchemaInfo actual = gridSchema.FirstOrDefault(i => i.UniqueColumnName == column.Value.ActualColumnDetails.UniqueColumnName);
                    SchemaInfo target = gridSchema.FirstOrDefault(i => i.UniqueColumnName == column.Value.TargetColumnDetails.UniqueColumnName);
                    KpiColumnInfo actualKpiData = new KpiColumnInfo() { Key = actual.Key, SummaryType = actual.SummaryType, UniqueColumName = actual.UniqueColumnName };
                    KpiColumnInfo targetKpiData = new KpiColumnInfo() { Key = target.Key, SummaryType = target.SummaryType, UniqueColumName = target.UniqueColumnName };
                    // The delta column becomes a measure schema entry marked IsKpiSchema. Its
                    // KpiInformation pairs the actual and target columns' key, summary type and
                    // unique name with the configured delta expression and background flag.
                    SchemaInfo kpischema = new SchemaInfo() { IsKpiSchema = true, UniqueColumnName = column.Key, CustomColumnType = FieldType.Measure, KpiInfo = new KpiInformation(actualKpiData, targetKpiData) { KpiCalculationType = column.Value.DeltaExpression, SetBackground = column.Value.SetBackground } };
                    if (connectionType == ConnectionProviderType.AZURE)
                    {
                        // For ConnectionProviderType.AZURE the plain column name is the part after
                        // the first dot, with brackets removed. For example '[Measures].[Profit]'
                        // gives 'Profit'. A name without a dot makes the index throw.
                        kpischema.ColumnName = kpischema.UniqueColumnName.Split('.')[1].Replace("[", string.Empty).Replace("]", string.Empty);
                    }

                    kpischema.FormatProperties = column.Value.FormatProperties;
                    ////Measure filter should be added
                    if (column.Value.IsMeasureFilter)
                    {
                        // The template's measure filter conditions are copied onto a new
                        // FilterColumn. The new filter's value list is cleared and then filled
                        // with the template's values.
                        kpischema.IsMeasureFilter = column.Value.IsMeasureFilter;
                        kpischema.FilterInfo = new FilterColumn
                        {
                            MeasureFilterInfo = new MeasureFilters { Conditions = column.Value.MeasureFilterInfo.Conditions },
                        };
                        kpischema.FilterInfo.MeasureFilterInfo.Values.Clear();
                        kpischema.FilterInfo.MeasureFilterInfo.Values.AddRange(column.Value.MeasureFilterInfo.Values);
                    }
                    // KPI elements are unique by unique column name. An entry already on the
                    // report is kept as it is, so this call does not carry later template settings
                    // for the same column onto it.
                    if (!currentReport.KpiElements.Any(i => i.UniqueColumnName == kpischema.UniqueColumnName))
                    {
                        currentReport.KpiElements.Add(kpischema);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the ColumnData Object
        /// </summary>
        /// <returns> It returns the ColumnData</returns>
        public Dictionary<string, object> GetData()
        {
            // dict is first filled by GetGridDataOnDemand and then receives ConfigInfo and
            // DynamicData. DashboardItem must be a GridItem, because the 'as' cast result is
            // dereferenced without a check.
            Dictionary<string, object> dict = new Dictionary<string, object>();
            GridItem gridControl = DashboardItem as GridItem;
            RelationalReport currentReport;
            List<SchemaInfo> gridSchemaInfos;
            List<SelectedFilterValue> gridFilterValues = new List<SelectedFilterValue>();
            // The selected filter values are cloned before the data fetch. DynamicData reports
            // this snapshot as SelectedFilterDetail.
            gridFilterValues.AddRange(gridControl.SelectedFilterValues.Select(i => i.Clone() as SelectedFilterValue).ToList());
            dict = this.GetGridDataOnDemand(this.DashboardItem, ref dict, gridControl, out currentReport, out gridSchemaInfos);
            // When the returned dictionary carries the NotConfigured key, it is handed back as it
            // is, without ConfigInfo or DynamicData.
            if (dict.ContainsKey("NotConfigured"))
            {
                return dict;
            }

            // This must follow the data fetch. GetConditionFormattingColorCode, reached through
            // GetGridDataOnDemand, writes each rule's MappingColor, and these properties read it.
            List<object> conditionalformatProperties = GetGridConditionalFormattingProperties(gridControl);
            // The default measure sort column and its type are sent to the client as a list of at
            // most one entry.
            List<object> sortedcolproperties = SortedColumnData(gridControl.Properties.MeasureName, gridControl.Properties.SortType);
            // KPI indicator-bar ranges come from the min/max values the engine holds after the
            // fetch, so this call also has to follow GetGridDataOnDemand.
            this.SetKpiMinMaxValues(currentReport);
            GridPropSettings propsSettings = new GridPropSettings();
            // A normal request builds the full client configuration. When IsLoad is set,
            // ConfigInfo carries only the report name.
            if (!this.IsLoad)
            {
                // The anonymous object gathers every value, including barData, formattedColumns,
                // colourSaturationColumns and columnList. GetGridDataOnDemand has just refreshed
                // those fields through its out parameters.
                var anonymousObject = new
                {
                    Id = this.DashboardItem.ReportName,
                    Row = this.DashboardItem.Row,
                    Column = this.DashboardItem.Column,
                    Page = DashboardDataProcessor.GetPageNumber(this.DashboardItem.Row),
                    BarTemplate = barData,
                    AllowSorting = gridControl.Properties.AllowSorting,
                    AllowPaging = gridControl.Properties.AllowPaging,
                    AllowContenttoFit = gridControl.Properties.IsFitToWidth,
                    AllowFiltering = gridControl.Properties.AllowFiltering,
                    ShowHorizontalLine = gridControl.Properties.ShowHorizontalLine,
                    ShowVerticalLine = gridControl.Properties.ShowVerticalLine,
                    AllowMultipleSelection = gridControl.Properties.AllowMultipleSelection,
                    DateTimeColumns = gridSchemaInfos.Where(i => i.DataType == "DateTime").Select(j => j.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty)).ToList(),
                    GridDeltaColumns = currentReport.KpiElements.Where(i => i.KpiInfo != null).Select(j => new KeyValuePair<string, object>(Regex.Replace(j.UniqueColumnName.Trim().ToUpperInvariant().Replace(" ", string.Empty), @"[^a-zA-Z0-9_#]+", string.Empty), new { MeasureColumn = Regex.Replace(j.KpiInfo.ActualColumn.UniqueColumName.ToUpperInvariant().Replace(" ", string.Empty), @"[^a-zA-Z0-9_#]+", string.Empty), TargetMeasureColumn = Regex.Replace(j.KpiInfo.TargetColumn.UniqueColumName.ToUpperInvariant().Replace(" ", string.Empty), @"[^a-zA-Z0-9_#]+", string.Empty), SetBackground = j.KpiInfo.SetBackground, MinValue = j.KpiInfo.MinimumValue, MaxValue = j.KpiInfo.MaximumValue, IsKpi = j.KpiInfo.ColumnType == DeltaColumnType.KpiIndicatorBar, DeltaColumnComputationType = j.KpiInfo.KpiCalculationType, Indication = j.KpiInfo.Indication, FormatProperties = j.FormatProperties })).ToDictionary(t => t.Key, t => t.Value),
                    IsMasterFilter = gridControl.IsMasterFilter,
                    GridColumnFormats = conditionalformatProperties,
                    IsLinked = gridControl.IsLinked,
                    FormattedColumns = formattedColumns,
                    SortedColumns = sortedcolproperties,
                    colorsaturationColumns = colourSaturationColumns,
                    ControlLinkData = DashboardDataProcessor.GetControlLinkData(gridControl.IsLinked, gridControl.DashboardLinks, gridSchemaInfos),
                    HiddenColumns = currentReport.RowElements.Count == 0 ? null as List<string> : currentReport.RowElements.Select(i => Regex.Replace(i.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty), @"[^a-zA-Z0-9_#]+", string.Empty)).ToList(),
                    ColumnList = columnList,
                    ActionSetting = this.DashboardDataProcessor.SetActionSettingValue(false)
                };
                // GridDeltaColumns keys, their measure references and HiddenColumns use the
                // regex-normalised field key, matching the Field values in ColumnList.
                // DateTimeColumns only upper-cases and removes spaces and parentheses.
                propsSettings.Id = anonymousObject.Id;
                propsSettings.Row = anonymousObject.Row;
                propsSettings.Column = anonymousObject.Column;
                propsSettings.Page = anonymousObject.Page;
                propsSettings.AllowContenttoFit = anonymousObject.AllowContenttoFit;
                propsSettings.AllowFiltering = anonymousObject.AllowFiltering;
                propsSettings.AllowPaging = anonymousObject.AllowPaging;
                propsSettings.AllowSorting = anonymousObject.AllowSorting;
                propsSettings.DateTimeColumns = (anonymousObject.DateTimeColumns != null && anonymousObject.DateTimeColumns.Count > 0) ? anonymousObject.DateTimeColumns : null;
                propsSettings.BarTemplate = anonymousObject.BarTemplate;
                propsSettings.ShowHorizontalLine = anonymousObject.ShowHorizontalLine;
                propsSettings.ShowVerticalLine = anonymousObject.ShowVerticalLine;
                propsSettings.GridDeltaColumns = anonymousObject.GridDeltaColumns != null && anonymousObject.GridDeltaColumns.Count > 0 ? anonymousObject.GridDeltaColumns : null;
                propsSettings.IsMasterFilter = anonymousObject.IsMasterFilter;
                propsSettings.IsLinked = anonymousObject.IsLinked;
                propsSettings.GridColumnFormats = anonymousObject.GridColumnFormats != null && anonymousObject.GridColumnFormats.Count > 0 ? anonymousObject.GridColumnFormats : null;
                propsSettings.FormattedColumns = anonymousObject.FormattedColumns != null && anonymousObject.FormattedColumns.Count > 0 ? anonymousObject.FormattedColumns : null;
                propsSettings.SortedColumns = anonymousObject.SortedColumns != null && anonymousObject.SortedColumns.Count > 0 ? anonymousObject.SortedColumns : null;
                propsSettings.ColorsaturationColumns = anonymousObject.colorsaturationColumns != null && anonymousObject.colorsaturationColumns.Count > 0 ? anonymousObject.colorsaturationColumns : null;
                propsSettings.ControlLinkData = anonymousObject.ControlLinkData != null ? anonymousObject.ControlLinkData : null;
                // HiddenColumns lists the report's row elements. They are fetched with the data
                // but get no GridColumnProp. It is null when the report has no row elements.
                propsSettings.HiddenColumns = anonymousObject.HiddenColumns;
                propsSettings.ColumnList = anonymousObject.ColumnList;
                propsSettings.ActionSettings = anonymousObject.ActionSetting;
                propsSettings.AllowMultipleSelection = anonymousObject.AllowMultipleSelection;
                ////To avoid unwanted properties in control configInfo var
                ////the properties set to null. Because webservice return entire object without removed properties.
                ////and it was bind in grid global function configInfo var 
                dict.Add("ConfigInfo", Newtonsoft.Json.JsonConvert.SerializeObject(propsSettings, Formatting.None, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                }));
            }
            else
            {
                // With IsLoad set, ConfigInfo holds only Id. The Data and FormattedData entries
                // added during the fetch stay in dict.
                propsSettings.Id = this.DashboardItem.ReportName;
                dict.Add("ConfigInfo", Newtonsoft.Json.JsonConvert.SerializeObject(propsSettings, Formatting.None, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                }));
            }

            // DynamicData is added in both modes. It carries the engine's min/max dictionary, the
            // total record count from the virtual-scrolling settings, and the filter snapshot
            // taken before the fetch.
            dict.Add("DynamicData", this.DashboardDataProcessor.Serializer.Serialize(new { minandmaxValues = this.DashboardDataProcessor.DataEngine.MaxAndMinValues, RecordCount = this.VirtualScrollingSettings.TotalCount, SelectedFilterDetail = gridFilterValues }));
            return dict;
        }


        /// <summary>
        /// Sets the min max values for aggregated delta columns
        /// </summary>
        /// <param name="report">currentReport in Dashboard</param>
        private void SetKpiMinMaxValues(RelationalReport report)
        {
            // Every KPI element must carry KpiInfo, because ColumnType is read without a null
            // check.
            foreach (SchemaInfo kpielement in report.KpiElements)
            {
                // Only indicator bars get a range, and only when the engine holds more than one
                // min/max entry. The range is the difference of the actual and target extremes.
                // Actual max 120 and target max 100 give MaximumValue 20; actual min 10 and target
                // min 40 give MinimumValue −30.
                if (kpielement.KpiInfo.ColumnType.Equals(DeltaColumnType.KpiIndicatorBar) && this.DashboardDataProcessor.DataEngine.MaxAndMinValues.Count > 1)
                {
                    // Actual and target are resolved to column elements by Key, and the
                    // 'Max_'/'Min_' entries for their unique names must exist. Otherwise
                    // FirstOrDefault yields null or the dictionary indexer throws.
                    double max = Convert.ToDouble(this.DashboardDataProcessor.DataEngine.MaxAndMinValues["Max_" + report.ColumnElements.FirstOrDefault(column => column.Key.Equals(kpielement.KpiInfo.ActualColumn.Key)).UniqueColumnName], System.Globalization.CultureInfo.InvariantCulture) - Convert.ToDouble(this.DashboardDataProcessor.DataEngine.MaxAndMinValues["Max_" + report.ColumnElements.FirstOrDefault(column => column.Key.Equals(kpielement.KpiInfo.TargetColumn.Key)).UniqueColumnName], System.Globalization.CultureInfo.InvariantCulture);
                    double min = Convert.ToDouble(this.DashboardDataProcessor.DataEngine.MaxAndMinValues["Min_" + report.ColumnElements.FirstOrDefault(column => column.Key.Equals(kpielement.KpiInfo.ActualColumn.Key)).UniqueColumnName], System.Globalization.CultureInfo.InvariantCulture) - Convert.ToDouble(this.DashboardDataProcessor.DataEngine.MaxAndMinValues["Min_" + report.ColumnElements.FirstOrDefault(column => column.Key.Equals(kpielement.KpiInfo.TargetColumn.Key)).UniqueColumnName], System.Globalization.CultureInfo.InvariantCulture);
                    kpielement.KpiInfo.MaximumValue = max;
                    kpielement.KpiInfo.MinimumValue = min;
                }
            }
        }

        /// <summary>
        /// Updates the old reports.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="dashboardItem">The dashboard item.</param>
        public void UpdateOldReports(RelationalReport report, object dashboardItem)
        {
            // Moves a selection stored only in Properties.SelectedRows into SelectedFilterValues.
            // This happens when that list is null or empty and rows are selected. A grid that
            // already has filter values is left untouched.
            GridItem gridControl = dashboardItem as GridItem;

            if (gridControl.SelectedFilterValues == null || gridControl.SelectedFilterValues.Count == 0)
            {
                if (gridControl.Properties.SelectedRows != null && gridControl.Properties.SelectedRows.Count != 0)
                {
                    gridControl.SelectedFilterValues = gridControl.SelectedFilterValues ?? new List<SelectedFilterValue>();
                    gridControl.SelectedFilterValues.Clear();
                    gridControl.SelectedFilterValues.AddRange(VersionCompatibility.UpdateSelectedFilterValues(gridControl, report));
                }
            }
        }

        /// <summary>
        /// Gets the Filter Panel Data
        /// </summary>
        /// <returns> It returns the FilterData </returns> 
        public Dictionary<string, object> GetFilterPanelData()
        {
            // Always returns null, so the grid adds no filter-panel data.
            return null;
        }

        /// <summary>
        /// To get DataTable for grid control
        /// </summary>
        /// <param name="controlObj">Current Control Item</param>
        /// <param name="columnList">Column definition for grid control </param>
        /// <param name="gridSchemaInfos">List of schema info fields</param>
        /// <param name="barData">Grid Bar Data</param>
        /// <param name="formattedColumns">To apply number formatting</param>
        /// <param name="colourSaturationColumns"> To Apply Color Saturation Template</param>
        /// <param name="isFromVirtualScrolling">Determines whether virtua scrolling is enabled for this widget</param>
        /// <param name="gridSortInfo">Contains sortInfo data</param>
        /// <param name="gridAllowFilterInfo">Contains allow filter data</param>
        /// <returns>It returns the gridControl Items.</returns>
        internal DataTable GetGridControlData(DashboardItem controlObj, out List<GridColumnProp> columnList, out List<SchemaInfo> gridSchemaInfos, out Dictionary<string, object> barData, out Dictionary<string, object> formattedColumns, out List<string> colourSaturationColumns, bool isFromVirtualScrolling, List<GridSortData> gridSortInfo, List<AllowFilterData> gridAllowFilterInfo)
        {
            ////To Reset these fields
            GridItem gridControl = controlObj as GridItem;
            // columnList and barData start fresh on every call, so nothing from an earlier request
            // is carried over. The other out values are created further down.
            columnList = new List<GridColumnProp>();
            barData = new Dictionary<string, object>();
            RelationalEngine dataEngine = this.DashboardDataProcessor.DataEngine;

            ////Grid Worksheet get control data through below code. 
            RelationalReport currentReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(gridControl.ReportName);
            // Only the report's column elements get visible column definitions. Row elements join
            // gridSchemaInfos below, so sorting, filtering and the null/blank step see them too.
            List<SchemaInfo> visibleColumnSchemaInfos = currentReport.ColumnElements;

            ////filtered schema
            gridSchemaInfos = currentReport.ColumnElements.Concat(currentReport.RowElements).ToList();
            // columnCount counts column and row elements only; delta columns enter the width share
            // through GetColumnWidth. The control width is 25 per spanned unit, so a ColumnSpan of
            // 12 gives 300.
            int columnCount = gridSchemaInfos.Count;
            double controlWidth = gridControl.ColumnSpan * 25;
            List<ConditionalFormatSettings> templateColumn = gridControl.Properties.ConditionalFormatValues;

            // The min/max table is requested when any template has a data bar or a colour style.
            // Without templates it is requested only for KPI indicator bars. With neither
            // templates nor KPI elements the flag is left as it was.
            if (templateColumn != null && templateColumn.Count > 0)
            {
                dataEngine.IsMaxAndMinTableNeed = templateColumn.Any(i => i.GridBar != null || (i.ConditionalFormats != null && i.ConditionalFormats.ColumnConditionalFormats != null && i.ConditionalFormats.ColumnConditionalFormats.Any(j => j.ColorStyle != ColorType.None)));
                // Delta columns are registered on the report's KpiElements here, so they are in
                // place when GetProcessedControlData runs.
                AddDeltaSchema(gridSchemaInfos, templateColumn, currentReport, dataEngine.ConnectionType);
            }
            else
            {
                if (currentReport.KpiElements.Count > 0)
                {
                    dataEngine.IsMaxAndMinTableNeed = currentReport.KpiElements.Any(i => i.KpiInfo != null && i.KpiInfo.ColumnType == DeltaColumnType.KpiIndicatorBar);
                }
            }

            DataTable resultTable;
            // On a virtual-scrolling request the viewer's sort and filter are written onto the
            // schema. Otherwise the widget's default measure sort is applied, if one is
            // configured.
            if (isFromVirtualScrolling)
            {   
                ////If sort and allowfilter is applied, assign columnInfo available in GridSortData and AllowFilterData to gridschemaInfo 
                MeasureSortandAllowFilterProcess(gridSchemaInfos, gridSortInfo, gridAllowFilterInfo, currentReport);
            }
            else 
            {
                ////Applying measure sort Info if any default sort value is specified
                if (gridControl.Properties.MeasureName != null)
                {
                    DashboardDataProcessor.DefaultMeasureSortProcess(gridSchemaInfos, gridControl);
                }
            }

            // The rows pass through three steps in this order: the engine fetch, date columns
            // converted to DateTime values, and placeholder labels for empty text attributes.
            resultTable = this.DashboardDataProcessor.GetProcessedControlData(dataEngine, controlObj);
            // ChangeDateTimeFormat may also rebuild the FormatDatasource field, which
            // GetGridDataOnDemand sends as FormattedData.
            resultTable = this.ChangeDateTimeFormat(resultTable, gridSchemaInfos, dataEngine);
            resultTable = GetNullandEmptyCustomizedData(resultTable, gridSchemaInfos);

            ////Extracting Bar data from Column Properties
            formattedColumns = new Dictionary<string, object>();
            colourSaturationColumns = new List<string>();

            // Display names are keyed by unique column name, so duplicate entries make
            // ToDictionary throw. Every visible and KPI column needs an entry, because the later
            // lookups use the indexer.
            Dictionary<string, string> columnDisplayNames = gridControl.Properties.DisplayNames.ToDictionary(columnName => columnName.UniqueColumnName, columnName => columnName.DisplayName);

            ////getting the column properties
            SetGridColumnBasicProperties(visibleColumnSchemaInfos, columnCount, controlWidth, templateColumn, columnList, formattedColumns, columnDisplayNames, gridControl.ReportName, gridControl.DashboardLinks, controlObj.IsLinked, gridSchemaInfos);
            // Delta columns are appended after the regular columns, each with the same computed
            // width.
            SetDeltaColumProperties(currentReport, columnCount, controlWidth, templateColumn, columnList, columnDisplayNames, dataEngine.MaxAndMinValues);
            // Bar ranges, rule colour cells and saturation markers are produced only when
            // conditional format settings exist. Saturation comes last, and it inserts its columns
            // at the front of columnList, ahead of the regular and delta columns already added.
            if (gridControl.Properties.ConditionalFormatValues.Count > 0)
            {
                SetGridBarData(gridControl, barData, dataEngine.MaxAndMinValues, dataEngine.ConnectionType);
                GetConditionFormattingColorCode(gridControl, dataEngine.MaxAndMinValues, ref resultTable, dataEngine.ConnectionType);
                resultTable = ColorSaturationProperties(gridControl, resultTable, columnList, colourSaturationColumns, dataEngine.MaxAndMinValues);
            }

            return resultTable;
        }

        /// <summary>
        /// Change the date time format.
        /// </summary>
        /// <param name="itemsSource">The items source.</param>
        /// <param name="gridSchemaInfos">The grid schema infos.</param>
        /// <param name="dataEngine">The data engine package.</param>
        /// <returns>data table after processing</returns>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Infos", Justification = "Reviewed")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "This method refers many places so if this changed break some where place")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public DataTable ChangeDateTimeFormat(DataTable itemsSource, List<SchemaInfo> gridSchemaInfos, RelationalEngine dataEngine)
        {
            // Each DateTime column whose format needs conversion gets a DateTime companion column,
            // named with a suffix character, and rows are parsed into it. At the end the original
            // column is dropped and the companion takes its name. Callers therefore see the same
            // column name holding DateTime values.
            List<SchemaInfo> dateTimeColumns = gridSchemaInfos.FindAll(i => i.DataType == "DateTime").ToList();
            if (dateTimeColumns != null && dateTimeColumns.Count > 0)
            {
                foreach (SchemaInfo schemaColumn in dateTimeColumns)
                {
                    DateTimeFormat format = schemaColumn.DateTimeFormat;
                    switch (format)
                    {
                        case DateTimeFormat.YearAndMonth:
                            itemsSource.Columns.Add(new DataColumn { ColumnName = schemaColumn.UniqueColumnName + "Â", DataType = typeof(DateTime) });
                            foreach (DataRow row in itemsSource.Rows)
                            {
                                // Cells that are null, DBNull, empty or the text '0' are skipped
                                // and stay DBNull in the companion. A cell that fails to parse is
                                // set to DBNull and the exception is rethrown, so one bad value
                                // fails the whole call.
                                if (row[schemaColumn.UniqueColumnName] != null && row[schemaColumn.UniqueColumnName] != DBNull.Value && !string.IsNullOrEmpty(Convert.ToString(row[schemaColumn.UniqueColumnName], CultureInfo.InvariantCulture)) && Convert.ToString(row[schemaColumn.UniqueColumnName], CultureInfo.InvariantCulture) != "0")
                                {
                                    try
                                    {
                                        // Custom-date values arrive as 'yyyyMM' digits. Others
                                        // arrive as an abbreviated month name and year, parsed
                                        // with the invariant culture.
                                        row[schemaColumn.UniqueColumnName + "Â"] = DateTime.ParseExact(row[schemaColumn.UniqueColumnName].ToString(), schemaColumn.IsCustomDateApplied ? "yyyyMM" : "MMM yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                    }
                                    catch
                                    {
                                        row[schemaColumn.UniqueColumnName + "Â"] = DBNull.Value;
                                        throw;
                                    }
                                }
                            }

                            break;
                        case DateTimeFormat.MonthName:
                            itemsSource.Columns.Add(new DataColumn { ColumnName = schemaColumn.UniqueColumnName + "Â", DataType = typeof(DateTime) });
                            foreach (DataRow row in itemsSource.Rows)
                            {
                                if (row[schemaColumn.UniqueColumnName] != null && row[schemaColumn.UniqueColumnName] != DBNull.Value && !string.IsNullOrEmpty(Convert.ToString(row[schemaColumn.UniqueColumnName], CultureInfo.InvariantCulture)) && Convert.ToString(row[schemaColumn.UniqueColumnName], CultureInfo.InvariantCulture) != "0")
                                {
                                    try
                                    {
                                        // Only the month is known, so a fixed year is appended
                                        // before parsing. All rows then share that year and order
                                        // by month alone. Custom-date values are month numbers;
                                        // others are abbreviated month names.
                                        row[schemaColumn.UniqueColumnName + "Â"] = DateTime.ParseExact(row[schemaColumn.UniqueColumnName].ToString() + " 2014", schemaColumn.IsCustomDateApplied ? "M yyyy" : "MMM yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                    }
                                    catch
                                    {
                                        row[schemaColumn.UniqueColumnName + "Â"] = DBNull.Value;
                                        throw;
                                    }
                                }
                            }

                            break;
                        case DateTimeFormat.DayName:
                            itemsSource.Columns.Add(new DataColumn { ColumnName = schemaColumn.UniqueColumnName + "Â", DataType = typeof(DateTime) });
                            foreach (DataRow row in itemsSource.Rows)
                            {
                                // Day names and the digits 1 to 7 (1 being Sunday) map onto seven
                                // consecutive fixed dates, in order Sunday to Saturday, so sorting
                                // keeps weekday order. Any other value, including DBNull, leaves
                                // the cell DBNull, and nothing is thrown here.
                                switch (Convert.ToString(row[schemaColumn.UniqueColumnName], CultureInfo.InvariantCulture).Trim())
                                {
                                    case "Sunday":
                                    case "1":
                                        row[schemaColumn.UniqueColumnName + "Â"] = DateTime.ParseExact("16/08/2015", "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                        break;
                                    case "Monday":
                                    case "2":
                                        row[schemaColumn.UniqueColumnName + "Â"] = DateTime.ParseExact("17/08/2015", "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                        break;
                                    case "Tuesday":
                                    case "3":
                                        row[schemaColumn.UniqueColumnName + "Â"] = DateTime.ParseExact("18/08/2015", "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                        break;
                                    case "Wednesday":
                                    case "4":
                                        row[schemaColumn.UniqueColumnName + "Â"] = DateTime.ParseExact("19/08/2015", "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                        break;
                                    case "Thursday":
                                    case "5":
                                        row[schemaColumn.UniqueColumnName + "Â"] = DateTime.ParseExact("20/08/2015", "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                        break;
                                    case "Friday":
                                    case "6":
                                        row[schemaColumn.UniqueColumnName + "Â"] = DateTime.ParseExact("21/08/2015", "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                        break;
                                    case "Saturday":
                                    case "7":
                                        row[schemaColumn.UniqueColumnName + "Â"] = DateTime.ParseExact("22/08/2015", "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                        break;
                                    default:
                                        break;
                                }
                            }

                            break;
                        case DateTimeFormat.Year_Month_Date_Hour:
                            itemsSource.Columns.Add(new DataColumn { ColumnName = schemaColumn.UniqueColumnName + "Â", DataType = typeof(DateTime) });
                            foreach (DataRow row in itemsSource.Rows)
                            {
                                if (row[schemaColumn.UniqueColumnName] != null && row[schemaColumn.UniqueColumnName] != DBNull.Value && !string.IsNullOrEmpty(Convert.ToString(row[schemaColumn.UniqueColumnName], CultureInfo.InvariantCulture)) && Convert.ToString(row[schemaColumn.UniqueColumnName], CultureInfo.InvariantCulture) != "0")
                                {
                                    try
                                    {
                                        // Custom-date values are compact digits down to the hour
                                        // ('yyyyMMddHH'). Others are day/month/year plus a
                                        // two-digit hour.
                                        row[schemaColumn.UniqueColumnName + "Â"] = DateTime.ParseExact(row[schemaColumn.UniqueColumnName].ToString(), schemaColumn.IsCustomDateApplied ? "yyyyMMddHH" : "dd/MM/yyyy HH", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                    }
                                    catch
                                    {
                                        row[schemaColumn.UniqueColumnName + "Â"] = DBNull.Value;
                                        throw;
                                    }
                                }
                            }

                            break;
                        case DateTimeFormat.Year_Month_Day:
                            // This format is converted only for ConnectionProviderType.SAP. For
                            // other connections the column keeps its original values and is also
                            // skipped in the swap below.
                            if (dataEngine.ConnectionType != ConnectionProviderType.SAP)
                            {
                                break;
                            }

                            itemsSource.Columns.Add(new DataColumn { ColumnName = schemaColumn.UniqueColumnName + "Â", DataType = typeof(DateTime) });
                            foreach (DataRow row in itemsSource.Rows)
                            {
                                if (row[schemaColumn.UniqueColumnName] != null && row[schemaColumn.UniqueColumnName] != DBNull.Value && !string.IsNullOrEmpty(Convert.ToString(row[schemaColumn.UniqueColumnName], CultureInfo.InvariantCulture)) && Convert.ToString(row[schemaColumn.UniqueColumnName], CultureInfo.InvariantCulture) != "0")
                                {
                                    try
                                    {
                                        // These values use the general invariant-culture parser
                                        // instead of a fixed pattern.
                                        row[schemaColumn.UniqueColumnName + "Â"] = DateTime.Parse(row[schemaColumn.UniqueColumnName].ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None);
                                    }
                                    catch
                                    {
                                        row[schemaColumn.UniqueColumnName + "Â"] = DBNull.Value;
                                        throw;
                                    }
                                }
                            }

                            break;
                        case DateTimeFormat.DayMonthYear:
                        case DateTimeFormat.MonthDayYear:
                            // Both orders share one branch, with the pattern chosen per column:
                            // 'MM/dd/yyyy' for MonthDayYear and 'dd/MM/yyyy' for DayMonthYear.
                            // Only this companion copies the schema caption.
                            itemsSource.Columns.Add(new DataColumn { ColumnName = schemaColumn.UniqueColumnName + "Â", DataType = typeof(DateTime), Caption = schemaColumn.Caption});
                            foreach (DataRow row in itemsSource.Rows)
                            {
                                if (row[schemaColumn.UniqueColumnName] != null && row[schemaColumn.UniqueColumnName] != DBNull.Value && !string.IsNullOrEmpty(Convert.ToString(row[schemaColumn.UniqueColumnName], CultureInfo.InvariantCulture)) && Convert.ToString(row[schemaColumn.UniqueColumnName], CultureInfo.InvariantCulture) != "0")
                                {
                                    try
                                    {
                                        row[schemaColumn.UniqueColumnName + "Â"] = DateTime.ParseExact(row[schemaColumn.UniqueColumnName].ToString(), schemaColumn.DateTimeFormat == DateTimeFormat.MonthDayYear ? "MM/dd/yyyy" : "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None);
                                    }
                                    catch
                                    {
                                        row[schemaColumn.UniqueColumnName + "Â"] = DBNull.Value;
                                        throw;
                                    }
                                }
                            }

                            break;
                        default:
                            break;
                    }
                }

                // When any column uses a custom date, FormatDatasource is rebuilt while both the
                // original and the companion columns still exist. Otherwise the field keeps
                // whatever an earlier call left in it.
                if (dateTimeColumns.Any(i => i.IsCustomDateApplied))
                {
                    this.FormatDatasource = RelationalEngine.AdvancedCustomDateFormatValues(itemsSource, dateTimeColumns);
                }

                foreach (SchemaInfo dateTimeColumn in dateTimeColumns)
                {
                    // This condition lists exactly the formats that created a companion column
                    // above, with Year_Month_Day only for SAP. The remove-and-rename therefore
                    // only touches columns that were created.
                    if ((dateTimeColumn.DateTimeFormat == DateTimeFormat.Year_Month_Day && dataEngine.ConnectionType == ConnectionProviderType.SAP) || (dateTimeColumn.DateTimeFormat == DateTimeFormat.DayMonthYear || dateTimeColumn.DateTimeFormat == DateTimeFormat.MonthDayYear || dateTimeColumn.DateTimeFormat == DateTimeFormat.YearAndMonth || dateTimeColumn.DateTimeFormat == DateTimeFormat.MonthName || dateTimeColumn.DateTimeFormat == DateTimeFormat.DayName || dateTimeColumn.DateTimeFormat == DateTimeFormat.Year_Month_Date_Hour))
                    {
                        if (dateTimeColumn.IsCustomDateApplied)
                        {
                            // The same remove-and-rename is applied to FormatDatasource for
                            // custom-date columns.
                            this.FormatDatasource.Columns.Remove(dateTimeColumn.UniqueColumnName);
                            this.FormatDatasource.Columns[dateTimeColumn.UniqueColumnName + "Â"].ColumnName = dateTimeColumn.UniqueColumnName;
                        }

                        itemsSource.Columns.Remove(dateTimeColumn.UniqueColumnName);
                        itemsSource.Columns[dateTimeColumn.UniqueColumnName + "Â"].ColumnName = dateTimeColumn.UniqueColumnName;
                    }

                    // Date columns without a custom date are removed from FormatDatasource, so
                    // among the date columns it keeps only the custom-date ones.
                    if (!dateTimeColumn.IsCustomDateApplied && this.FormatDatasource != null)
                    {
                        this.FormatDatasource.Columns.Remove(dateTimeColumn.UniqueColumnName);
                    }
                }
            }

            return itemsSource;
        }

        /// <summary>
        /// Processes the Measure column sort and allow filter.
        /// </summary>
        /// <param name="gridSchemaInfos">The grid schema infos.</param>
        /// <param name="gridSortInfo">gridSortInfo</param>
        /// <param name="gridAllowFilterInfo">gridAllowFilterInfo</param>
        /// <param name="currentReport">currentReport</param>
        private static void MeasureSortandAllowFilterProcess(List<SchemaInfo> gridSchemaInfos, List<GridSortData> gridSortInfo, List<AllowFilterData> gridAllowFilterInfo, RelationalReport currentReport)
        {
            // KPI elements are searched too, so viewer sorts and filters can target delta columns.
            // The normalised schema name is compared with the upper-cased client field; for
            // example '[Orders].[Ship Date]' becomes 'ORDERSSHIPDATE'.
            var allSchemaInfos = gridSchemaInfos.Concat(currentReport.KpiElements).ToList();
            if (gridSortInfo != null && gridSortInfo.Count > 0)
            {
                // Every sort item rewrites the direction of every schema entry and sets all
                // non-matching ones to None. With several sort items, only the last item's column
                // keeps a direction. Direction 0 means ascending; any other value means
                // descending.
                foreach (GridSortData item in gridSortInfo)
                {
                    foreach (SchemaInfo schemaInfo in allSchemaInfos)
                    {
                        string uniqueColumnName = Regex.Replace(schemaInfo.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty), @"[^a-zA-Z0-9_#]+", string.Empty);
                        if (uniqueColumnName == item.FieldName.ToUpperInvariant())
                        {
                            schemaInfo.SortDirection = item.Direction == 0 ? SortDirection.Ascending : SortDirection.Descending;
                        }
                        else
                        {
                            schemaInfo.SortDirection = SortDirection.None;
                        }
                    }
                }
            }

            if (gridAllowFilterInfo != null && gridAllowFilterInfo.Count > 0)
            {
                // Each matching entry gets a fresh FilterColumn, which replaces any earlier one on
                // that column. Entries no item matches keep the filter they already had.
                foreach (AllowFilterData item in gridAllowFilterInfo)
                {
                    foreach (SchemaInfo schemaInfo in allSchemaInfos)
                    {
                        if (Regex.Replace(schemaInfo.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty), @"[^a-zA-Z0-9_#]+", string.Empty) == item.Field.ToUpperInvariant())
                        {
                            /// Process such a way that grid control 's columns filters is processed.
                            /// Matched columninfo must add to matched columninfo's gridallowfilterinfo practice.
                            // A column that is not summarised (dimension, date, attribute) is filtered by its text.
                            if (!schemaInfo.IsMeasure)
                            {
                                // The operator string is mapped by GetAllowFilterCondition, with
                                // unknown operators falling back to StartsWith. The single filter
                                // text replaces any earlier text.
                                schemaInfo.GridAllowFilterInfo = new FilterColumn()
                                {
                                    ColumnInfo = schemaInfo,
                                    DimensionFilterInfo = new DimensionFilter { Conditions = GetAllowFilterCondition(item.Operator) },
                                };
                                schemaInfo.GridAllowFilterInfo.DimensionFilterInfo.Text.Clear();
                                schemaInfo.GridAllowFilterInfo.DimensionFilterInfo.Text.Add(item.Value);
                            }
                            else
                            {
                                schemaInfo.GridAllowFilterInfo = new FilterColumn()
                                {
                                    ColumnInfo = schemaInfo,
                                    MeasureFilterInfo = new MeasureFilters { Conditions = NumberFilterOption.EqualTo },
                                };
                                schemaInfo.GridAllowFilterInfo.MeasureFilterInfo.Values.Clear();
                                schemaInfo.GridAllowFilterInfo.MeasureFilterInfo.Values.Add(Convert.ToDouble(item.Value, System.Globalization.CultureInfo.InvariantCulture));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the table that will be use to populate grid.
        /// </summary>
        /// <param name="table">The input data table.</param>
        /// <param name="gridSchemaInfos">The grid schema infos.</param>
        /// <returns>Table that will be use to populate grid</returns>
        private static DataTable GetNullandEmptyCustomizedData(DataTable table, List<SchemaInfo> gridSchemaInfos)
        {
            // Text attributes (not DateTime or Boolean) get visible placeholders: DBNull becomes
            // '(Null)' and an empty string becomes '(Blanks)'. Other column types keep their empty
            // cells. The matching rows are collected into a list before they are changed.
            foreach (var colname in gridSchemaInfos)
            {
                if (colname.ColumnType == FieldType.Attribute && colname.DataType != "DateTime" && colname.DataType != "Boolean")
                {
                    table.AsEnumerable().Where(i => i[colname.UniqueColumnName] is DBNull || string.IsNullOrEmpty(i[colname.UniqueColumnName].ToString())).ToList().ForEach(row => row[colname.UniqueColumnName] = row[colname.UniqueColumnName] is DBNull ? "(Null)" : string.IsNullOrEmpty(row[colname.UniqueColumnName].ToString()) ? "(Blanks)" : row[colname.UniqueColumnName]);
                }
            }

            return table;
        }

        /// <summary>
        /// Sets the Delta Column Properties
        /// </summary>
        /// <param name="currentReport">The current report.</param>
        /// <param name="columnCount">The column count.</param>
        /// <param name="controlWidth">Width of the control.</param>
        /// <param name="templateColumn">The template column.</param>
        /// <param name="columnList">The column list.</param>
        /// <param name="columnDisplayNames">The column display names.</param>
        /// <param name="minandMaxValues">The minand maximum values.</param>
        private static void SetDeltaColumProperties(RelationalReport currentReport, int columnCount, double controlWidth, List<ConditionalFormatSettings> templateColumn, List<GridColumnProp> columnList, Dictionary<string, string> columnDisplayNames, Dictionary<string, object> minandMaxValues)
        {
            foreach (SchemaInfo kpiElement in currentReport.KpiElements)
            {
                // Each KPI element becomes a left-aligned column. Its header comes from the
                // display-name map and its Field is the normalised key, e.g. '[Measures].[Profit
                // Delta]' gives 'MEASURESPROFITDELTA'. A KPI name missing from the map makes the
                // indexer throw.
                columnList.Add(new GridColumnProp() { Caption = kpiElement.UniqueColumnName, ColumnName = columnDisplayNames[kpiElement.UniqueColumnName], TextAlign = "left", Field = Regex.Replace(kpiElement.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty), @"[^a-zA-Z0-9_#]+", string.Empty), Width = GetColumnWidth(controlWidth, templateColumn, columnCount) });

                if (kpiElement.KpiInfo.ColumnType == DeltaColumnType.KpiIndicatorBar)
                {
                    object value = null;
                    object value1 = null;
                    if (!minandMaxValues.TryGetValue("Max_" + kpiElement.UniqueColumnName, out value))
                    {
                        kpiElement.KpiInfo.MaximumValue = Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
                    }

                    if (!minandMaxValues.TryGetValue("Max_" + kpiElement.UniqueColumnName, out value1))
                    {
                        kpiElement.KpiInfo.MinimumValue = Convert.ToDouble(value1, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
            }
        }

        /// <summary>
        /// Color Saturation template property process for grid control
        /// </summary>
        /// <param name="gridControl">The grid Control Item</param>
        /// <param name="resultTable">The result Table</param>
        /// <param name="columnList">The column List</param>
        /// <param name="colorsaturationcolumns">The color saturation column</param>
        /// <param name="minandMaxValues">The max and min values collection against with column</param>
        /// <returns>The data table after processing the color saturation</returns>
        private static DataTable ColorSaturationProperties(GridItem gridControl, DataTable resultTable, List<GridColumnProp> columnList, List<string> colorsaturationcolumns, Dictionary<string, object> minandMaxValues)
        {
            // Saturation rules are grouped by mapped column, and a duplicate mapping makes
            // ToDictionary throw. Each saturation rule needs 'Min_' and 'Max_' entries for its
            // target measure, or the dictionary indexer throws.
            foreach (ObservableCollection<ColumnConditionalFormat> item in gridControl.Properties.ConditionalFormatValues.Where(i => i.ConditionalFormats != null && i.ConditionalFormats.ColumnConditionalFormats != null && i.ConditionalFormats.ColumnConditionalFormats.Any(k => k.FormatType == ConditionalFormatType.ColorSaturation)).Select(j => new KeyValuePair<string, ObservableCollection<ColumnConditionalFormat>>(j.MappingColumnDetails.UniqueColumnName, j.ConditionalFormats.ColumnConditionalFormats)).ToDictionary(t => t.Key, t => t.Value).Values)
            {
                foreach (ColumnConditionalFormat column in item)
                {
                    if (column.FormatType == ConditionalFormatType.ColorSaturation)
                    {
                        double minvalue = Convert.ToDouble(minandMaxValues["Min_" + column.TargetMeasureColumnDetails.UniqueColumnName], CultureInfo.InvariantCulture);
                        double maxvalue = Convert.ToDouble(minandMaxValues["Max_" + column.TargetMeasureColumnDetails.UniqueColumnName], CultureInfo.InvariantCulture);
                        // The marker column name joins the rule name and the normalised column
                        // name; rule 'Sat1' on column 'Unit Price' gives 'SAT1_UNITPRICE'. The
                        // same name serves the table column, the GridColumnProp field and the
                        // saturation list.
                        string colName = column.Name.ToUpperInvariant() + "_" +  Regex.Replace(column.ColumnName.Trim().ToUpperInvariant().Replace(" ", string.Empty), @"[^a-zA-Z0-9_#]+", string.Empty);

                        resultTable.Columns.Add(colName, typeof(object));
                        resultTable.AsEnumerable().ToList().ForEach(row =>
                        {
                            double result;
                            // double.TryParse here uses the current culture, and values that do
                            // not parse count as 0.
                            if (!double.TryParse(row[column.TargetMeasureColumnDetails.UniqueColumnName].ToString(), out result))
                            {
                                result = 0d;
                            }

                            // The colour position is the value over the column maximum: max 200
                            // and value 50 give 0.25. If the maximum is 0 and the minimum
                            // negative, the value over the minimum is inverted: min −100 and value
                            // −25 give 0.25, then coefficient 0.75. A zero maximum with a
                            // non-negative minimum uses the dark end.
                            double percentage = maxvalue != 0 ? (result / maxvalue) : minvalue < 0 ? result / minvalue : 1;
                            string color = GetGradColor(column.GradLightColor, column.GradDarkColor, (maxvalue == 0 && minvalue < 0) ? 1 - percentage : percentage);

                            // Each cell holds a ready-made HTML snippet: a 15-pixel round swatch
                            // filled with the computed colour.
                            row[colName] = "<div  style=\"margin: 0 auto; width:15px; height:15px;border-radius:10px;background-color:" + color + "; \"></div>";
                        });
                        // Each marker column is inserted at index 0, so with several rules the
                        // last one processed appears first. Its width of 30 matches the space
                        // GetColumnWidth reserved per saturation rule, and '#' is removed from its
                        // header.
                        columnList.Insert(0, new GridColumnProp() { ColumnName = column.ColumnName.Replace("#", string.Empty), TextAlign = "center", Field = colName, Width = 30 });
                        colorsaturationcolumns.Add(colName);
                    }
                }
            }

            return resultTable;
        }

        /// <summary>
        /// Sets the gridControl's bar data.
        /// </summary>
        /// <param name="gridControl">The grid control.</param>
        /// <param name="barData">The bar data.</param>
        /// <param name="minandMaxValues">The minand maximum values.</param>
        /// <param name="connectiontype">Type of the connection Database.</param>
        private static void SetGridBarData(GridItem gridControl, Dictionary<string, object> barData, Dictionary<string, object> minandMaxValues, ConnectionProviderType connectiontype)
        {
            // Each configured data bar gets a barData entry keyed by the normalised column name,
            // holding a min and a max. A range that cannot be found or parsed stays 0 to 0.
            List<BarColumnSettings> formattedBarSettings = gridControl.Properties.ConditionalFormatValues.Where(i => i.GridBar != null).Select(j => j.GridBar).ToList();
            if (formattedBarSettings.Count > 0)
            {
                for (int cnt = 0; cnt < formattedBarSettings.Count; cnt++)
                {
                    double maximumValue = 0.0;
                    double minimumValue = 0.0;
                    if (minandMaxValues != null && minandMaxValues.Count > 0)
                    {
                        // Plain 'Max_'/'Min_' keys are tried first. Failing that, AZURE-style keys
                        // are built from the part after the first dot with '[' removed, e.g.
                        // '[Measures].[Sales]' gives '[Measures].[MAX_Sales]'. That fallback needs
                        // a dot in the name.
                        if ((minandMaxValues.ContainsKey("Max_" + formattedBarSettings[cnt].BarColumnDetails.UniqueColumnName) && minandMaxValues.ContainsKey("Min_" + formattedBarSettings[cnt].BarColumnDetails.UniqueColumnName)) || (minandMaxValues.ContainsKey("[Measures].[MAX_" + formattedBarSettings[cnt].BarColumnDetails.UniqueColumnName.Split('.')[1].Replace("[", string.Empty)) && minandMaxValues.ContainsKey("[Measures].[MIN_" + formattedBarSettings[cnt].BarColumnDetails.UniqueColumnName.Split('.')[1].Replace("[", string.Empty))))
                        {
                            // Which key style is read depends on the connection type, not on which
                            // of the two checks above succeeded.
                            if (connectiontype != ConnectionProviderType.AZURE)
                            {
                                if (!double.TryParse(Convert.ToString(minandMaxValues["Max_" + formattedBarSettings[cnt].BarColumnDetails.UniqueColumnName], CultureInfo.InvariantCulture), out maximumValue))
                                {
                                    maximumValue = 0.0;
                                }

                                if (!double.TryParse(Convert.ToString(minandMaxValues["Min_" + formattedBarSettings[cnt].BarColumnDetails.UniqueColumnName], CultureInfo.InvariantCulture), out minimumValue))
                                {
                                    minimumValue = 0.0;
                                }
                            }
                            else
                            {
                                if (!double.TryParse(Convert.ToString(minandMaxValues["[Measures].[MAX_" + formattedBarSettings[cnt].BarColumnDetails.UniqueColumnName.Split('.')[1].Replace("[", string.Empty)], CultureInfo.InvariantCulture), out maximumValue))
                                {
                                    maximumValue = 0.0;
                                }

                                if (!double.TryParse(Convert.ToString(minandMaxValues["[Measures].[MIN_" + formattedBarSettings[cnt].BarColumnDetails.UniqueColumnName.Split('.')[1].Replace("[", string.Empty)], CultureInfo.InvariantCulture), out minimumValue))
                                {
                                    minimumValue = 0.0;
                                }
                            }
                        }
                    }

                    // Two bars on the same column would produce the same key and make Add throw.
                    barData.Add(Regex.Replace(formattedBarSettings[cnt].BarColumnDetails.UniqueColumnName.Trim().ToUpperInvariant().Replace(" ", string.Empty), @"[^a-zA-Z0-9_#]+", string.Empty), new { minvalue = minimumValue, maxvalue = maximumValue });
                }
            }
        }

        /// <summary>
        /// Gets color code based on condition evaluation for every row.
        /// </summary>
        /// <param name="gridControl">The grid control.</param>
        /// <param name="minandMaxTable">The minand maximum table.</param>
        /// <param name="resultTable">The result table.</param>
        /// <param name="connectiontype">Type of the connection.</param>
        private static void GetConditionFormattingColorCode(GridItem gridControl, Dictionary<string, object> minandMaxTable, ref DataTable resultTable, ConnectionProviderType connectiontype)
        {
            // The separator is a single character built from the char literal. It delimits the
            // parts of each colour cell.
            string splitString = string.Empty + "" + '\x7F';
            // Rules are grouped by mapped column, and a duplicate mapping makes ToDictionary
            // throw. Each group with rules adds a column named after the raw unique name plus
            // 'color'. GetGridConditionalFormattingProperties later sends that name normalised.
            foreach (KeyValuePair<string, ConditionalFormat> items in gridControl.Properties.ConditionalFormatValues.Where(i => i.ConditionalFormats != null).Select(j => new KeyValuePair<string, ConditionalFormat>(j.MappingColumnDetails.UniqueColumnName, j.ConditionalFormats)).Select(t => t).ToDictionary(t => t.Key, t => t.Value))
            {
                if (items.Value.ColumnConditionalFormats != null && items.Value.ColumnConditionalFormats.Count > 0)
                {
                    resultTable.Columns.Add(items.Key + "color", typeof(object));
                    resultTable.AsEnumerable().ToList().ForEach(row =>
                    {
                        // Rules are evaluated from last to first, and evaluation stops at the
                        // first one that yields a background, so later rules win. If none matches,
                        // the cell keeps the result of the earliest non-saturation rule, with an
                        // empty background.
                        for (int condFormatIndex = items.Value.ColumnConditionalFormats.Count - 1; condFormatIndex >= 0; condFormatIndex--)
                        {
                            ColumnConditionalFormat colConditional = items.Value.ColumnConditionalFormats[condFormatIndex];
                            if (colConditional.FormatType != ConditionalFormatType.ColorSaturation)
                            {
                                string backColour = string.Empty;
                                string textColour = string.Empty;
                                // Dimension and calculated-dimension targets are compared as text;
                                // all other targets are compared as numbers.
                                bool textFilter = colConditional.TargetMeasureColumnDetails.ColumnType == "Dimension" || colConditional.TargetMeasureColumnDetails.ColumnType == "CalculatedDimension";
                                bool isGradientApplied = false;
                                // A gradient rule needs both bounds in the min/max table. When
                                // they are absent it falls through to the ordinary comparison
                                // below.
                                if (colConditional.ColorStyle == ColorType.GradientColor && minandMaxTable != null && minandMaxTable.Count > 0)
                                {
                                    if ((minandMaxTable.ContainsKey("Max_" + colConditional.TargetMeasureColumnDetails.UniqueColumnName) && minandMaxTable.ContainsKey("Min_" + colConditional.TargetMeasureColumnDetails.UniqueColumnName)) || (minandMaxTable.ContainsKey("[Measures].[MAX_" + colConditional.TargetMeasureColumnDetails.UniqueColumnName.Split('.')[1].Replace("[", string.Empty)) && minandMaxTable.ContainsKey("[Measures].[MIN_" + colConditional.TargetMeasureColumnDetails.UniqueColumnName.Split('.')[1].Replace("[", string.Empty))))
                                    {
                                        // Colour settings carry two characters after '#'.
                                        // Substring(3) removes them together with '#', which is
                                        // then added back, as in GetGradColor.
                                        textColour = "#" + colConditional.TextColor.Substring(3);
                                        double maxValue = 0.0;
                                        double minValue = 0.0;
                                        if (connectiontype != ConnectionProviderType.AZURE)
                                        {
                                            if (!double.TryParse(Convert.ToString(minandMaxTable["Max_" + colConditional.TargetMeasureColumnDetails.UniqueColumnName], CultureInfo.InvariantCulture), out maxValue))
                                            {
                                                maxValue = 0.0;
                                            }

                                            if (!double.TryParse(Convert.ToString(minandMaxTable["Min_" + colConditional.TargetMeasureColumnDetails.UniqueColumnName], CultureInfo.InvariantCulture), out minValue))
                                            {
                                                minValue = 0.0;
                                            }
                                        }
                                        else
                                        {
                                            if (!double.TryParse(Convert.ToString(minandMaxTable["[Measures].[MAX_" + colConditional.TargetMeasureColumnDetails.UniqueColumnName.Split('.')[1].Replace("[", string.Empty)], CultureInfo.InvariantCulture), out maxValue))
                                            {
                                                maxValue = 0.0;
                                            }

                                            if (!double.TryParse(Convert.ToString(minandMaxTable["[Measures].[MIN_" + colConditional.TargetMeasureColumnDetails.UniqueColumnName.Split('.')[1].Replace("[", string.Empty)], CultureInfo.InvariantCulture), out minValue))
                                            {
                                                minValue = 0.0;
                                            }
                                        }

                                        double result;
                                        if (!double.TryParse(row[colConditional.TargetMeasureColumnDetails.UniqueColumnName].ToString(), out result))
                                        {
                                            result = 0d;
                                        }

                                        // This uses the same scaling as the saturation markers:
                                        // the value over the max, or for an all-negative column
                                        // the value over the min, inverted.
                                        double percentage = maxValue != 0 ? (result / maxValue) : minValue < 0 ? result / minValue : 1;

                                        backColour = GetGradColor(colConditional.GradLightColor, colConditional.GradDarkColor, (maxValue == 0 && minValue < 0) ? 1 - percentage : percentage);
                                        // A gradient cell has three parts: rule name, background
                                        // and text colour. GetGradColor never returns an empty
                                        // string, so evaluation stops at this rule.
                                        row[items.Key + "color"] = colConditional.Name + splitString + backColour + splitString + textColour;
                                        isGradientApplied = true;
                                    }
                                }

                                if (!isGradientApplied)
                                {
                                    // A comparison rule's text part also carries the
                                    // strikethrough, underline, bold and italic flags. Its cell
                                    // therefore has seven delimited parts: name, background, text
                                    // colour and the four flags.
                                    textColour = "#" + colConditional.TextColor.Substring(3) + splitString + colConditional.IsStrikethrough.ToString() + splitString + colConditional.IsUnderline.ToString() + splitString + colConditional.IsBold.ToString() + splitString + colConditional.IsItalic.ToString();
                                    double val1;
                                    double val2;
                                    double doubleValue = 0;
                                    val1 = colConditional.Value;
                                    val2 = colConditional.EndValue;
                                    string strToLower = string.Empty;
                                    string valToLower = string.Empty;
                                    // Numeric targets that fail to parse count as 0. Text targets
                                    // are upper-cased on both sides unless the rule is case
                                    // sensitive.
                                    if (!textFilter)
                                    {
                                        if (!double.TryParse(row[colConditional.TargetMeasureColumnDetails.UniqueColumnName].ToString(), out doubleValue))
                                        {
                                            doubleValue = 0d;
                                        }
                                    }
                                    else
                                    {
                                        strToLower = row[colConditional.TargetMeasureColumnDetails.UniqueColumnName].ToString();
                                        strToLower = colConditional.IsCaseSensitive ? strToLower : strToLower.ToUpperInvariant();
                                        valToLower = colConditional.IsCaseSensitive ? colConditional.Text : colConditional.Text.ToUpperInvariant();
                                    }

                                    // The background is the rule colour when the comparison holds,
                                    // and empty otherwise. Between is inclusive: Value 10 and
                                    // EndValue 20 colour 10, 15 and 20 alike. Summary types not
                                    // listed leave the background empty.
                                    switch (colConditional.SummaryType)
                                    {
                                        case ConditionalSummaryType.IsEqualTo:
                                            backColour = !textFilter ? doubleValue == val1 ? '#' + colConditional.BackgroundColor.Substring(3) : string.Empty : strToLower.Equals(valToLower) ? '#' + colConditional.BackgroundColor.Substring(3) : string.Empty;
                                            break;
                                        case ConditionalSummaryType.IsLessThan:
                                            backColour = doubleValue < val1 ? '#' + colConditional.BackgroundColor.Substring(3) : string.Empty;
                                            break;
                                        case ConditionalSummaryType.IsLessThanOrEqualTo:
                                            backColour = doubleValue <= val1 ? '#' + colConditional.BackgroundColor.Substring(3) : string.Empty;
                                            break;
                                        case ConditionalSummaryType.IsGreaterThanOrEqualTo:
                                            backColour = doubleValue >= val1 ? '#' + colConditional.BackgroundColor.Substring(3) : string.Empty;
                                            break;
                                        case ConditionalSummaryType.IsGreaterThan:
                                            backColour = doubleValue > val1 ? '#' + colConditional.BackgroundColor.Substring(3) : string.Empty;
                                            break;
                                        case ConditionalSummaryType.IsNotEqualTo:
                                            backColour = !textFilter ? doubleValue != val1 ? '#' + colConditional.BackgroundColor.Substring(3) : string.Empty : !strToLower.Equals(valToLower) ? '#' + colConditional.BackgroundColor.Substring(3) : string.Empty;
                                            break;
                                        case ConditionalSummaryType.IsAnyBetween:
                                            backColour = doubleValue >= val1 && doubleValue <= val2 ? '#' + colConditional.BackgroundColor.Substring(3) : string.Empty;
                                            break;
                                        case ConditionalSummaryType.IsContaining:
                                            backColour = strToLower.Contains(valToLower) ? '#' + colConditional.BackgroundColor.Substring(3) : string.Empty;
                                            break;
                                        case ConditionalSummaryType.IsNotContaining:
                                            backColour = !strToLower.Contains(valToLower) ? '#' + colConditional.BackgroundColor.Substring(3) : string.Empty;
                                            break;
                                        case ConditionalSummaryType.IsStartingWith:
                                            backColour = strToLower.StartsWith(valToLower, StringComparison.OrdinalIgnoreCase) ? '#' + colConditional.BackgroundColor.Substring(3) : string.Empty;
                                            break;
                                        case ConditionalSummaryType.IsEndingWith:
                                            backColour = strToLower.EndsWith(valToLower, StringComparison.OrdinalIgnoreCase) ? '#' + colConditional.BackgroundColor.Substring(3) : string.Empty;
                                            break;
                                    }

                                    row[items.Key + "color"] = colConditional.Name + splitString + backColour + splitString + textColour;
                                }

                                // MappingColor is written onto the rule object itself.
                                // GetGridConditionalFormattingProperties reads it later to tell
                                // the client which column holds the rule's colour.
                                colConditional.MappingColor = items.Key + "color";
                                if (!string.IsNullOrEmpty(backColour))
                                {
                                    break;
                                }
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Gets the GridConditional Formatting properties
        /// </summary>
        /// <param name="gridControl">Conditional formatting based on Grid control</param>
        /// <returns>It returns the Object list</returns>
        private static List<object> GetGridConditionalFormattingProperties(GridItem gridControl)
        {
            // Produces one entry per non-saturation rule, with the normalised column and
            // colour-column names. MappingColor is null when it has not been set. TextFilter comes
            // from the mapped column's type.
            List<object> jsconditionformating = new List<object>();

            // To get conditional format sames for RowValue, Back and Fore
            foreach (ConditionalFormatSettings item in gridControl.Properties.ConditionalFormatValues.Where(i => i.ConditionalFormats != null && i.ConditionalFormats.ColumnConditionalFormats != null && i.ConditionalFormats.ColumnConditionalFormats.Count > 0))
            {
                bool textFilter = item.MappingColumnDetails.ColumnType == "Dimension" || item.MappingColumnDetails.ColumnType == "CalculatedDimension";
                foreach (ColumnConditionalFormat colItem in item.ConditionalFormats.ColumnConditionalFormats.Where(i => !(i.FormatType == ConditionalFormatType.ColorSaturation)))
                {
                    jsconditionformating.Add(new
                    {
                        columnName = !string.IsNullOrWhiteSpace(item.MappingColumnDetails.UniqueColumnName) ? Regex.Replace(item.MappingColumnDetails.UniqueColumnName.Trim().ToUpperInvariant().Replace(" ", string.Empty), @"[^a-zA-Z0-9_#]+", string.Empty) : null,
                        MappingColor = !string.IsNullOrWhiteSpace(colItem.MappingColor) ? Regex.Replace(colItem.MappingColor.Trim().ToUpperInvariant().Replace(" ", string.Empty), @"[^a-zA-Z0-9_#]+", string.Empty) : null,
                        type = colItem.FormatType,
                        TextFilter = textFilter,
                        ColorStyle = colItem.ColorStyle,
                        Name = colItem.Name
                    });
                }
            }

            return jsconditionformating;
        }

        /// <summary>
        /// Gets the sorted Column data
        /// </summary>
        /// <param name="sortString">sortString</param>
        /// <param name="sortType">sortType</param>
        /// <returns>It returns the sorted Columns ObjectList </returns>
        private static List<object> SortedColumnData(HeaderAliasPair sortString, string sortType)
        {
            List<object> sortedColsobject = new List<object>();
            HeaderAliasPair sortColumnValue = sortString;
            // sortType is parsed before the null check, so it must name a BarChartSortType member
            // even when no sort column is set. Any type other than Ascending is sent as
            // 'descending'. With no sort column the list is empty, and GetData then leaves
            // SortedColumns out.
            BarChartSortType mySortType = (BarChartSortType)Enum.Parse(typeof(BarChartSortType), sortType);
            if (sortString != null && sortColumnValue != null)
            {
                var columnvalues = new
                {
                    sortedColumnName = Regex.Replace(sortString.UniqueColumnName.ToUpperInvariant().Replace(" ", string.Empty), @"[^a-zA-Z0-9_#]+", string.Empty),
                    sortType = mySortType == BarChartSortType.Ascending ? "ascending" : "descending"
                };
                sortedColsobject.Add(columnvalues);
            }

            return sortedColsobject;
        }


        /// <summary>
        /// Gets the allowfilter condition.
        /// </summary>
        /// <param name="operators">string operator value</param>
        /// <returns>TextFilterOption</returns>
        public static TextFilterOption GetAllowFilterCondition(string operators)
        {
            // Only the lower-case operators startswith, endswith, contains and equal are
            // recognised. Anything else, including other casing, falls back to StartsWith.
            switch (operators)
            {
                case "startswith":
                    return TextFilterOption.StartsWith;
                case "endswith":
                    return TextFilterOption.EndsWith;
                case "contains":
                    return TextFilterOption.Contains;
                case "equal":
                    return TextFilterOption.EqualTo;
                default:
                    return TextFilterOption.StartsWith;
            }
        }

        /// <summary>
        /// Gets the grid data on demand.
        /// </summary>
        /// <param name="controlObj">The control obj.</param>
        /// <param name="dict">The dictionary.</param>
        /// <param name="gridControl">The grid control.</param>
        /// <param name="currentReport">The current report.</param>
        /// <param name="gridSchemaInfos">The grid schema infos.</param>
        /// <returns>Dictionary of Grid widget object.</returns>
        private Dictionary<string, object> GetGridDataOnDemand(DashboardItem controlObj, ref Dictionary<string, object> dict, GridItem gridControl, out RelationalReport currentReport, out List<SchemaInfo> gridSchemaInfos)
        {
            // The grid used for the sort check is re-read from the DashboardItem property, while
            // the data-source check uses the gridControl argument. GetData passes the same item
            // for both.
            GridItem gridControls = DashboardItem as GridItem;
            currentReport = new RelationalReport();
            gridSchemaInfos = null;
            // Without a data source or a data engine, the widget is reported as not configured.
            // The out values then stay an empty report and a null schema list.
            if (gridControl.DataSource == null || this.DashboardDataProcessor.DataEngine == null)
            {
                return this.DashboardDataProcessor.SetWidgetNotConfigured(controlObj);
            }
            else
            {
                currentReport = this.DashboardDataProcessor.XmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(controlObj.ReportName);
                gridSchemaInfos = currentReport.ColumnElements.Concat(currentReport.RowElements).ToList();

                ////Measure sort and Allow filter originally process from gridSchema information itself.
                ////For GridSchemaInfos this is preprocessing for apply viewer sort informations from grid on Demand, that is added if measure columns is included.
                ////That informations should comes into columns operator.
                ////If grid has sort informations and kpiElements.
                if (currentReport.KpiElements.Count > 0 && gridControls.Properties.MeasureName != null)
                {
                    // For a grid with KPI columns and a default measure sort, a one-column sort is
                    // applied to the KPI elements. 'None' gives no direction, 'Descending' gives
                    // descending, and any other text gives ascending.
                    SortSettings sortSettings = new SortSettings();
                    sortSettings.SortedColumn = new List<SortSetting>();
                    sortSettings.SortedColumn.Add(new SortSetting() { FieldName = gridControls.Properties.MeasureName.UniqueColumnName, Direction = gridControls.Properties.SortType == "None" ? SortDirection.None : (gridControls.Properties.SortType == "Descending" ? SortDirection.Descending : SortDirection.Ascending) });
                    DashboardDataProcessor.GridSortProcessInViewer(currentReport.KpiElements.ToList(), sortSettings);
                    // Server date/time formats are updated on the schema list only in this
                    // KPI-sort branch.
                    this.DashboardDataProcessor.UpdateServerDateTimeFormat(gridSchemaInfos);
                }
            }

            // Data is fetched only when the report has visible columns. With none, a shared data
            // source raises a ServerException; otherwise the widget is reported as not configured.
            if (currentReport.ColumnElements.Count > 0)
            {
                // The processor receives this widget's virtual-scrolling settings before the
                // fetch. Their TotalCount is read back afterwards as the record count.
                this.DashboardDataProcessor.VirtualScrollingSettings = this.VirtualScrollingSettings;
                // The out arguments refresh the instance fields that GetData reads.
                // gridSchemaInfos is replaced by the list built inside GetGridControlData.
                DataTable resultTable = this.GetGridControlData(controlObj, out this.columnList, out gridSchemaInfos, out  barData, out formattedColumns, out  colourSaturationColumns, this.VirtualScrollingSettings.IsFromVirtualScrolling, this.AllowFilterSettings.SortData, this.AllowFilterSettings.AllowFilterData);
                bool haveCustomDateFilter = gridSchemaInfos.Any(i => i.IsCustomDateApplied);
                if (this.VirtualScrollingSettings != null && this.VirtualScrollingSettings.IsFromVirtualScrolling)
                {
                    // In virtual-scrolling mode the serialized rows are serialized again inside a
                    // GridData wrapper with the total count. Otherwise the serialized table is
                    // sent directly, without a count.
                    dict.Add("Data", this.DashboardDataProcessor.Serializer.Serialize(new GridData { Result = this.DashboardDataProcessor.Serializer.Serialize(DashboardDataProcessor.SerializeTable(resultTable)), Count = this.VirtualScrollingSettings.TotalCount }));
                    // FormattedData is added only when some column uses a custom date and the
                    // formatted table exists.
                    if (haveCustomDateFilter && this.FormatDatasource != null)
                    {
                        dict.Add("FormattedData", this.DashboardDataProcessor.Serializer.Serialize(new GridData { Result = this.DashboardDataProcessor.Serializer.Serialize(DashboardDataProcessor.SerializeTable(this.FormatDatasource)), Count = this.VirtualScrollingSettings.TotalCount }));
                    }
                }
                else
                {
                    dict.Add("Data", this.DashboardDataProcessor.Serializer.Serialize(DashboardDataProcessor.SerializeTable(resultTable)));
                    if (haveCustomDateFilter && this.FormatDatasource != null)
                    {
                        dict.Add("FormattedData", this.DashboardDataProcessor.Serializer.Serialize(DashboardDataProcessor.SerializeTable(this.FormatDatasource)));
                    }
                }
            }
            else if (this.DashboardDataProcessor.HasSharedDataSource)
            {
                throw new ServerException(Resources.ServerError);
            }
            else
            {
                return this.DashboardDataProcessor.SetWidgetNotConfigured(controlObj);
            }

            return dict;
        }

        /// <summary>
        /// Sets the grid column basic properties.
        /// </summary>
        /// <param name="visibleColumnSchemaInfos">visibleColumnSchemaInfos</param>
        /// <param name="columnCount">columnCount</param>
        /// <param name="controlWidth">controlWidth</param>
        /// <param name="templateColumn">templateColumn</param>
        /// <param name="columnList">columnList</param>
        /// <param name="formattedColumns">formattedColumns</param>
        /// <param name="displayColumNames">displayColumNames</param>
        /// <param name="controlName">controlName</param>
        /// <param name="linkDetails">linkDetails</param>
        /// <param name="isLinkTemplate">isLinkTemplate</param>
        /// <param name="gridSchemas">gridSchemas</param>
        private void SetGridColumnBasicProperties(List<SchemaInfo> visibleColumnSchemaInfos, int columnCount, double controlWidth, List<ConditionalFormatSettings> templateColumn, List<GridColumnProp> columnList, Dictionary<string, object> formattedColumns, Dictionary<string, string> displayColumNames, string controlName, DashboardLink linkDetails, bool isLinkTemplate, List<SchemaInfo> gridSchemas)
        {
            // Filter actions are collected from every master/slave entry whose master is this
            // grid. A column counts as a filter column when any action's source column, as text,
            // equals its caption.
            List<FilterAction> filterActions = this.DashboardDataProcessor.MasterSlaveFilterActions.Where(i => i.MasterControlName == controlName).SelectMany(i => i.FilterActions).ToList();
            RelationalEngine dataEngine = this.DashboardDataProcessor.DataEngine;
            foreach (SchemaInfo visibleColumnSchemaInfo in visibleColumnSchemaInfos)
            {
                bool isFilterColumn = false;
                if (filterActions.Count != 0)
                {
                    isFilterColumn = filterActions.SelectMany(j => j.FilterCases).Any(i => Convert.ToString(i.SourceColumn, System.Globalization.CultureInfo.InvariantCulture) == visibleColumnSchemaInfo.Caption);
                }

                string uniqueColumnName = visibleColumnSchemaInfo.UniqueColumnName;
                // Every visible column needs an entry in the display-name map; the indexer throws
                // otherwise.
                string columnDisplayName = displayColumNames[uniqueColumnName];
                if (visibleColumnSchemaInfo.FormatProperties != null)
                {
                    // Number formats are recorded only for measures and calculated measures that
                    // carry FormatProperties, keyed by the normalised field name. Culture,
                    // negative format, separators, prefix and suffix go to the client as text. Two
                    // measures normalising to the same key make Add throw.
                    if (visibleColumnSchemaInfo.ColumnType == FieldType.Measure || visibleColumnSchemaInfo.ColumnType == FieldType.CalculatedMeasure)
                    {
                        formattedColumns.Add(
                            Regex.Replace(uniqueColumnName.Trim().ToUpperInvariant().Replace(" ", string.Empty), @"[^a-zA-Z0-9_#]+", string.Empty),
                            new
                            {
                                FNType = visibleColumnSchemaInfo.FormatProperties.FormatType.ToString(),
                                value = visibleColumnSchemaInfo.FormatProperties.Unit,
                                format = DashboardDataProcessor.GetStringFormat(visibleColumnSchemaInfo.Format, visibleColumnSchemaInfo.FormatProperties),
                                culture = DashboardDataProcessor.GetCustomCulture(visibleColumnSchemaInfo.Format, visibleColumnSchemaInfo.FormatProperties).ToString(),
                                negVal = visibleColumnSchemaInfo.FormatProperties.NegativeValueFormat.ToString(),
                                decimalSeparator = visibleColumnSchemaInfo.FormatProperties.DecimalSeparator,
                                groupSeparator = visibleColumnSchemaInfo.FormatProperties.GroupSeparator,
                                prefix = visibleColumnSchemaInfo.FormatProperties.Prefix,
                                suffix = visibleColumnSchemaInfo.FormatProperties.Suffix
                            });
                    }
                }

                // Attributes and custom-format filter columns become dimension columns. Every
                // other column type is treated as a measure below.
                if (visibleColumnSchemaInfo.ColumnType == FieldType.Attribute || visibleColumnSchemaInfo.ColumnType == FieldType.CustomFormatFilter)
                {
                    // IsDate also covers 'Date' and 'Object' data types. Link flags apply only
                    // when the grid is linked and CheckLinkPossibility allows it, and a column URL
                    // is built only in ColumnLink mode. linkDetails is read even for unlinked
                    // grids, so it must be set. IsTime prefers ActualDataType when present.
                    columnList.Add(new GridColumnProp()
                    {
                        ColumnName = columnDisplayName,
                        Field = Regex.Replace(uniqueColumnName.Trim().ToUpperInvariant().Replace(" ", string.Empty), @"[^a-zA-Z0-9_#]+", string.Empty),
                        Unit = string.Empty,
                        IsDate = visibleColumnSchemaInfo.DataType.Equals("DateTime") || visibleColumnSchemaInfo.DataType.Equals("Date") || visibleColumnSchemaInfo.DataType.Equals("Object"),
                        IsCustomFormat = visibleColumnSchemaInfo.IsCustomDateApplied,
                        Format = DashboardDataProcessor.GetDateTimeFormatString(visibleColumnSchemaInfo),
                        Width = GetColumnWidth(controlWidth, templateColumn, columnCount),
                        IsLinkTemplate = isLinkTemplate ? DashboardDataProcessor.CheckLinkPossibility(visibleColumnSchemaInfo, linkDetails, controlName) : isLinkTemplate, // For tag
                        IsColumnTypeUrl = linkDetails.GridUrlType == UrlLinkType.ColumnLink,
                        ColumnUrlLink = (isLinkTemplate ? DashboardDataProcessor.CheckLinkPossibility(visibleColumnSchemaInfo, linkDetails, controlName) : isLinkTemplate) && linkDetails.GridUrlType == UrlLinkType.ColumnLink ? DashboardDataProcessor.GetColumnUrlLinkText(visibleColumnSchemaInfo, visibleColumnSchemaInfos, linkDetails, gridSchemas) : string.Empty, // For dashboard section
                        IsFilterColumn = isFilterColumn,
                        IsTime = !string.IsNullOrEmpty(visibleColumnSchemaInfo.ActualDataType) ? visibleColumnSchemaInfo.ActualDataType.Equals("time") : visibleColumnSchemaInfo.DataType.Equals("time"),
                        IsBooleanColumn = visibleColumnSchemaInfo.DataType.Equals("Boolean"),
                        Caption = uniqueColumnName
                    });
                }
                else
                {
                    string columnname = " ";
                    // When the display name is still the default "<summary> of <caption>", it is
                    // replaced by the connection's aggregation text plus the caption.
                    if (visibleColumnSchemaInfo.SummaryType + " of " + visibleColumnSchemaInfo.Caption == columnDisplayName)
                    {
                        // For example, SummaryType Sum with caption Sales gives the default 'Sum
                        // of Sales'. That default becomes the connection's aggregation text
                        // followed by 'Sales'.
                        columnname = DashboardDataProcessor.GetAggregationText(visibleColumnSchemaInfo, dataEngine.ConnectionType) + visibleColumnSchemaInfo.Caption;
                    }
                    else
                    {
                        columnname = columnDisplayName;
                    }

                    // Measure columns are right-aligned and never link templates. DateTime and
                    // Date measures use the fixed 'dd/MM/yyyy' format; others use the processor's
                    // string format. Unit comes from FormatProperties when present.
                    columnList.Add(new GridColumnProp()
                    {
                        ColumnName = columnname,
                        Field = Regex.Replace(uniqueColumnName.Trim().ToUpperInvariant().Replace(" ", string.Empty), @"[^a-zA-Z0-9_#]+", string.Empty),
                        Unit = visibleColumnSchemaInfo.FormatProperties != null ? visibleColumnSchemaInfo.FormatProperties.Unit.ToString() : string.Empty,
                        Format = visibleColumnSchemaInfo.DataType.Equals("DateTime") || visibleColumnSchemaInfo.DataType.Equals("Date") ? "dd/MM/yyyy" : this.DashboardDataProcessor.GetStringFormat(visibleColumnSchemaInfo.Format, visibleColumnSchemaInfo.FormatProperties),
                        TextAlign = "right",
                        Width = GetColumnWidth(controlWidth, templateColumn, columnCount),
                        IsFilterColumn = isFilterColumn,
                        Caption = uniqueColumnName,
                        IsLinkTemplate = false
                    });
                }
            }
        }

        #endregion
    }
}
