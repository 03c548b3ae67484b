using Syncfusion.Dashboard.JavaScript.Models;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;
using Syncfusion.Olap.Manager;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Syncfusion.Dashboard.JavaScript
{
    #region PivotGridHelper

    /// <summary>
    /// Serializes the client side action from the Pivot Grid control.
    /// </summary>
    public class PivotGridHelper
    {
        /// <summary>
        /// Gets or sets the action from client.
        /// </summary>
        /// <value>The action from client.</value>
        public string action { get; set; }

        /// <summary>
        /// Gets or sets the data source from client.
        /// </summary>
        /// <value>The data source from client.</value>
        public object dataSource     { get; set; }

        /// <summary>
        /// Gets or sets the grid layout from client.
        /// </summary>
        /// <value>The grid layout from client.</value>
        public string gridLayout { get; set; }

        /// <summary>
        /// Gets or sets the name of the current Report from client.
        /// </summary>
        /// <value>The name of the current Report.</value>
        public string currentReport { get; set; }

        /// <summary>
        /// Gets or sets the tag.
        /// </summary>
        /// <value>The tag.</value>
        public string headerTag { get; set; }

        /// <summary>
        /// Gets or sets the sorted headers count.
        /// </summary>
        /// <value>The headers count.</value>
        public string sortedHeaders { get; set; }

        /// <summary>
        /// Gets or sets the filter parameters.
        /// </summary>
        /// <value>The filter parameters.</value>
        public string filterParams { get; set; }

        /// <summary>
        /// Gets or sets the custom object to serializing function action from client.
        /// </summary>
        /// <value>The custom object.</value>
        public object customObject { get; set; }

        /// <summary>
        /// Gets or sets the Selected header values
        /// </summary>
        /// <value>The selected header values.</value>
        public string dropAxis { get; set; }

        /// <summary>
        /// Gets or sets the Selected header values
        /// </summary>
        /// <value>The selected header values.</value>
        public string index { get; set; }

        /// <summary>
        /// Gets or sets the Selected header values
        /// </summary>
        /// <value>The selected header values.</value>
        public string summaryValues { get; set; }

        /// <summary>
        /// Gets or sets the Selected tag value
        /// </summary>
        /// <value>The selected tag value.</value>
        public string valueHeaders { get; set; }

        /// <summary>
        /// Gets or sets the current report name
        /// </summary>
        /// <value>The current report name.</value>
        public string reportName { get; set; }

        /// <summary>
        /// Gets or sets the clientReports
        /// </summary>
        /// <value>The client reports.</value>
        public string clientReports { get; set; }

        /// <summary>
        /// Gets or sets the operational mode of Olap/XMLA
        /// </summary>
        /// <value>The operational mode.</value>
        public string operationalMode { get; set; }

        /// <summary>
        /// Gets or sets the enablePivotFieldList
        /// </summary>
        /// <value>The enablePivotFieldList.</value>
        public bool enablePivotFieldList { get; set; }

        /// <summary>
        /// Gets or sets the OlapDataManager
        /// </summary>
        /// <value>The OlapDataManager value.</value>
        public OlapDataManager dataManager { get; set; }

        /// <summary>
        /// Gets or sets the cell position to export tooltip.
        /// </summary>
        /// <value>The cell position.</value>
        public string cellPosition { get; set; }

        /// <summary>
        /// Gets or sets the layout to export tooltip.
        /// </summary>
        /// <value>The layout.</value>
        public string layout { get; set; }
        /// <summary>
        /// Gets or sets the Selected header values
        /// </summary>
        /// <value>The selected header values.</value>
        public string headerInfo { get; set; }
        /// <summary>
        /// Gets or sets the Selected cube name
        /// </summary>
        /// <value>The selected cube name.</value>
        public string cubeName { get; set; }
        /// <summary>
        /// Gets or sets the Selected header values
        /// </summary>
        /// <value>The selected header values.</value>
        public string tag { get; set; }
        /// <summary>
        /// Gets or sets the Selected header values
        /// </summary>
        /// <value>The selected header values.</value>
        public string parentNode { get; set; }
        /// <summary>
        /// Gets or sets the Selected header values
        /// </summary>
        /// <value>The selected header values.</value>
        public bool checkedStatus { get; set; }
        /// <summary>
        /// Gets or sets the Selected header values
        /// </summary>
        /// <value>The selected header values.</value>
        public string dropType { get; set; }
        /// <summary>
        /// Gets or sets the Selected header values
        /// </summary>
        /// <value>The selected header values.</value>
        public string nodeInfo { get; set; }
        /// <summary>
        /// Gets or sets the Selected header values
        /// </summary>
        /// <value>The selected header values.</value>
        public string pagingInfo { get; set; }
        /// <summary>
        /// Gets or sets the Selected header values
        /// </summary>
        /// <value>The selected header values.</value>
        public string value { get; set; }
        /// <summary>
        /// Gets or sets the Selected header values
        /// </summary>
        /// <value>The selected header values.</value>
        public string rowUniqueName { get; set; }
        /// <summary>
        /// Gets or sets the Selected header values
        /// </summary>
        /// <value>The selected header values.</value>
        public string columnUniqueName { get; set; }
        /// <summary>
        /// Gets or sets the Selected header values
        /// </summary>
        /// <value>The selected header values.</value>
        public string cellPos { get; set; }
        /// <summary>
        /// Gets or sets the Selected selector values
        /// </summary>
        /// <value>The selected selector values.</value>
        public string selector { get; set; }
    }
    #endregion

    #region PivotGridArgs

    /// <summary>
    /// Serializes the client side action from the Pivot Grid control.
    /// </summary>
    public class PivotGridArgs
    {
        /// <summary>
        /// Gets or sets the action for desrilization.
        /// </summary>
        /// <value>The JsonObject.</value>
        public object JsonRecords { get; set; }

        /// <summary>
        /// Gets or sets the PivotAnalysis report.
        /// </summary>
        /// <value>The JsonObject.</value>
        public object PivotReport { get; set; }

        /// <summary>
        /// Gets or sets the Pivot ADOMD records.
        /// </summary>
        /// <value>The JsonObject.</value>
        public object PivotRecords { get; set; }

        /// <summary>
        /// Gets or sets the OLAP report.
        /// </summary>
        /// <value>The JsonObject.</value>
        public object OlapReport { get; set; }

        /// <summary>
        /// Gets or sets the Filtered Report.
        /// </summary>
        /// <value>The JsonObject.</value>
        public object Filtered { get; set; }

        /// <summary>
        /// Gets or sets the Page Settings.
        /// </summary>
        /// <value>The JsonObject.</value>
        public object PageSettings { get; set; }

        /// <summary>
        /// Gets or sets the Client Reports.
        /// </summary>
        /// <value>The JsonObject.</value>
        public object ClientReports { get; set; }

         /// <summary>
        /// Gets or sets the Client Reports.
        /// </summary>
        /// <value>The JsonObject.</value>
        public object ChildNodes { get; set; }

         /// <summary>
        /// Gets or sets the Client Reports.
        /// </summary>
        /// <value>The JsonObject.</value>
        public object HeaderCounts { get; set; }

        /// <summary>
        /// Gets or sets the Client Reports.
        /// </summary>
        /// <value>The JsonObject.</value>
        public object EditorTreeInfo { get; set; }
        
        /// <summary>
        /// Gets or sets the Data Set.
        /// </summary>
        /// <value>The dataSet.</value>
        public object DataSet { get; set; }

        /// <summary>
        /// Gets or sets the Exception.
        /// </summary>
        /// <value>The JsonObject.</value>
        public object Exception { get; set; }

        /// <summary>
        /// Gets or sets the DrillQuery.
        /// </summary>
        /// <value>The JsonObject.</value>
        public object DrillQuery { get; set; }

        /// <summary>
        /// Gets or sets the DrillData Table.
        /// </summary>
        /// <value>The JsonObject.</value>
        public object DrillDataTable { get; set; }
    }
    #endregion

    #region PivotSchemaDesigner

    /// <summary>
    /// Represents PivotSchemaDesigner rendarable helper.
    /// </summary>
    public class PivotSchemaDesigner : Control
    {
        /// <summary>
        /// Schema Designer is rendered with default values from this model.
        /// </summary>
        public PivotSchemaDesignerProperties PivotSchemaDesignerModel { get; set; }

        /// <summary>
        /// Returns the tag of the Schema Designer. Default value is <c>div</c>
        /// </summary>
        public override string TagName
        {
            // TagName is used for both the opening and closing tag in RenderElement, so changing
            // it keeps the element well formed.
            get { return "div"; }
        }

        /// <summary>
        /// Return the plugin Name of the Schema Designer. Default value is <c>ejPivotSchemaDesigner</c>
        /// </summary>
        public override string PluginName
        {
            get { return "ejPivotSchemaDesigner"; }
        }

        /// <summary>
        /// Returns PivotSchemaDesigner model properties.
        /// </summary>
        protected override object Model
        {
            // This is the object handed on as the plugin's model. It stays null when the
            // parameterless constructor is used and PivotSchemaDesignerModel is never set.
            get { return this.PivotSchemaDesignerModel; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PivotSchemaDesigner"/> class.
        /// </summary> 
        public PivotSchemaDesigner() 
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PivotSchemaDesigner"/> class with the given attributes.
        /// </summary>
        /// <param name="id">id of the PivotSchemaDesigner helper.</param>
         /// <param name="propModel">PivotSchemaDesignerProperties.</param>
        public PivotSchemaDesigner(string id, PivotSchemaDesignerProperties propModel)
        {
            // ID is set before the model so the control is identified once the model is attached.
            this.ID = id;
            PivotSchemaDesignerModel = propModel;
        }

        /// <summary>
        /// Returns the rendarable html content to display the Schema Designer.
        /// </summary>
        /// <param name="controlId"> the id for the parent html element for Schema Designer.</param>
        public override System.Web.HtmlString CreateContainer(string controlId)
        {
            // Returns the same markup that RenderControl writes, wrapped as HtmlString so a view
            // emits it without encoding it again.
            return new System.Web.HtmlString(this.RenderElement(controlId));
        }

        /// <summary>
        /// Renders the Schema Designer.
        /// </summary>
       /// <param name="controlId">The id of the parent html of Schema Designer.</param>
        public override void RenderControl(string controlId)
        {
            // Writes straight to Output instead of returning markup; this path and CreateContainer
            // must stay in step through the shared RenderElement.
            this.Output.Write(this.RenderElement(controlId));
        }

        #region Private methods

        /// <summary>
        /// Builds an empty host element only, e.g. controlId "pivot1" gives &lt;div
        /// id="pivot1"&gt;&lt;/div&gt;. The client-side ejPivotSchemaDesigner plugin fills it, so
        /// no model data is written here. controlId is appended as given, without encoding.
        /// </summary>
        private string RenderElement(string controlId)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.Append("<").Append(TagName).
                Append(" id=\"").Append(controlId + "\"").Append("></").Append(TagName).Append(">");
            return builder.ToString();
        }

        #endregion
    }
    #endregion

    #region Pivot Helper class definition
    public class PivotDataSourceBuilder
    {
        private PivotDataSource dataSource = new PivotDataSource();

        /// <summary>
        /// The builder writes into the caller's PivotDataSource rather than a copy. The instance
        /// created by the field initializer is replaced here, so every setter changes the object
        /// passed in.
        /// </summary>
        public PivotDataSourceBuilder(PivotDataSource dataSource)
        {
            this.dataSource = dataSource;
        }

        public PivotDataSourceBuilder Data(string data)
        {
            this.dataSource.Data = data;
            return this;
        }
        public PivotDataSourceBuilder Catalog(string data)
        {
            this.dataSource.Catalog = data;
            return this;
        }
        public PivotDataSourceBuilder Cube(string cubeName)
        {
            this.dataSource.Cube = cubeName;
            return this;
        }
        public PivotDataSourceBuilder EnableAdvancedFilter(bool enableAdvancedFilter)
        {
            this.dataSource.EnableAdvancedFilter = enableAdvancedFilter;
            return this;
        }
        public PivotDataSourceBuilder IsFormattedValues(bool isFormattedValues)
        {
            this.dataSource.IsFormattedValues = isFormattedValues;
            return this;
        }
        /// <summary>
        /// Each call replaces Rows with a new list, so a second call drops the fields added by the
        /// first. With a null action, Rows ends up as an empty list, not null.
        /// </summary>
        public PivotDataSourceBuilder Rows(Action<AxisItemBuilder> fields)
        {
            List<Field> items = new List<Field>();
            this.dataSource.Rows = items;
            var builder = new AxisItemBuilder(this.dataSource.Rows);
            if (fields != null)
            {
                fields(builder);
            }
            return this;
        }
        /// <summary>
        /// Same rule as Rows: each call starts Columns over with a new list, and a null action
        /// leaves it empty.
        /// </summary>
        public PivotDataSourceBuilder Columns(Action<AxisItemBuilder> fields)
        {
            List<Field> items = new List<Field>();
            this.dataSource.Columns = items;
            var builder = new AxisItemBuilder(this.dataSource.Columns);
            if (fields != null)
            {
                fields(builder);
            }
            return this;
        }
        /// <summary>
        /// Each call replaces Values with a new list that ValuesBuilder fills through its Add
        /// calls.
        /// </summary>
        public PivotDataSourceBuilder Values(Action<ValuesBuilder> fields)
        {
            List<Field> items = new List<Field>();
            this.dataSource.Values = items;
            var builder = new ValuesBuilder(this.dataSource.Values);
            if (fields != null)
            {
                fields(builder);
            }
            return this;
        }
        /// <summary>
        /// Each call replaces Filters with a new list. Filter fields are collected only through
        /// FilterAxisBuilder.Add.
        /// </summary>
        public PivotDataSourceBuilder Filters(Action<FilterAxisBuilder> fields)
        {
            List<Field> items = new List<Field>();
            this.dataSource.Filters = items;
            var builder = new FilterAxisBuilder(this.dataSource.Filters);
            if (fields != null)
            {
                fields(builder);
            }
            return this;
        }
        /// <summary>
        /// Each call installs a fresh PagerOptions, so page sizes and pages set by an earlier call
        /// are lost. With a null action the options keep their type's defaults.
        /// </summary>
        public PivotDataSourceBuilder PagerOptions(Action<PagerOptionsBuilder> pagerOptions)
        {
            var options = new PagerOptions();
            this.dataSource.PagerOptions = options;
            var builder = new PagerOptionsBuilder(this.dataSource.PagerOptions);
            if (pagerOptions != null)
            {
                pagerOptions(builder);
            }
            return this;
        }
    }

    public class PagerOptionsBuilder
    {
        private PagerOptions pagerOptions = new PagerOptions();
        public PagerOptionsBuilder(PagerOptions pagerOptions)
        {
            this.pagerOptions = pagerOptions;
        }
        /// <summary>
        /// No range check is made here, so zero or negative sizes reach the client unchanged.
        /// </summary>
        public PagerOptionsBuilder CategoricalPageSize(int categoricalPageSize)
        {
            this.pagerOptions.CategoricalPageSize = categoricalPageSize;
            return this;
        }
        public PagerOptionsBuilder SeriesPageSize(int seriesPageSize)
        {
            this.pagerOptions.SeriesPageSize = seriesPageSize;
            return this;
        }
        /// <summary>
        /// The current page is stored as given, without being checked against the page size or the
        /// data.
        /// </summary>
        public PagerOptionsBuilder CategoricalCurrentPage(int categoricalCurrentPage)
        {
            this.pagerOptions.CategoricalCurrentPage = categoricalCurrentPage;
            return this;
        }
        public PagerOptionsBuilder SeriesCurrentPage(int seriesCurrentPage)
        {
            this.pagerOptions.SeriesCurrentPage = seriesCurrentPage;
            return this;
        }
    }

    public class MeasureItemBuilder
    {
        private string fieldName = "";
        private List<MeasuresItems> measurecollection = new List<MeasuresItems>();
        private MeasuresItems measureItem = new MeasuresItems();

        /// <summary>
        /// Items are appended to the caller's list, the same list the ValuesBuilder put on the
        /// field.
        /// </summary>
        public MeasureItemBuilder(List<MeasuresItems> fields)
        {
            this.measurecollection = fields;
        }
        public MeasureItemBuilder FieldName(string fieldName)
        {
            this.measureItem.FieldName = fieldName;
            return this;
        }
        /// <summary>
        /// Adds the item being built and starts a new one, so each Add contributes a separate
        /// object. A FieldName set after the last Add is not kept.
        /// </summary>
        public void Add()
        {
            this.measurecollection.Add(this.measureItem);
            this.measureItem = new MeasuresItems();
        }
    }

    public class FilterAxisBuilder
    {
        private List<Field> fields = new List<Field>();
        private Field field = new Field();
        /// <summary>
        /// Holds the caller's Filters list; fields reach it only through Add.
        /// </summary>
        public FilterAxisBuilder(List<Field> fields)
        {
            this.fields = fields;
        }
              public FilterAxisBuilder FieldName(string fieldName)
        {
            this.field.FieldName = fieldName;
            return this;
        }
        public FilterAxisBuilder FieldCaption(string fieldCaption)
        {
            this.field.FieldCaption = fieldCaption;
            return this;
        }
        /// <summary>
        /// Gives the current field a new FilterItems each call, replacing any set before on that
        /// field.
        /// </summary>
        public FilterAxisBuilder FilterItems(Action<FilterItemsBuilder> filterItems)
        {
            var items = new FilterItems();
            this.field.FilterItems = items;
            var builder = new FilterItemsBuilder(this.field.FilterItems);
            if (filterItems != null)
            {
                filterItems(builder);
            }
            return this;
        }
        /// <summary>
        /// Appends the field being built and starts a fresh one, so later setters never change a
        /// field already added. An Add with no setters called appends an empty Field.
        /// </summary>
        public void Add()
        {
            this.fields.Add(this.field);
            this.field = new Field();
        }
    }

    public class AdvancedFilterBuilder
    {
          private List<AdvancedFilter> advancedfilterItems = new List<AdvancedFilter>();
          private AdvancedFilter advancedfilterItem = new AdvancedFilter();
          /// <summary>
          /// Filters are appended to the list the AxisItemBuilder just put on its field.
          /// </summary>
          public AdvancedFilterBuilder(List<AdvancedFilter> advancedfilter)
        {
              advancedfilterItems = advancedfilter;
        }

          public AdvancedFilterBuilder Name(string name)
          {
              this.advancedfilterItem.Name = name;
              return this;
          }

          public AdvancedFilterBuilder MeasureName(string measureName)
          {
              this.advancedfilterItem.MeasureName = measureName;
              return this;
          }
         
        public AdvancedFilterBuilder AdvancedFilterType(PivotGridAdvancedFilterType filterType)
        {
            this.advancedfilterItem.AdvancedFilterType = filterType;
            return this;
        }
        public AdvancedFilterBuilder ValueFilterOperator(PivotGridValueFilterOptions filterOperators)
        {
            this.advancedfilterItem.ValueFilterOperator = filterOperators;
            return this;
        }

        public AdvancedFilterBuilder LabelFilterOperator(PivotGridLabelFilterOptions filterOperators)
        {
            this.advancedfilterItem.LabelFilterOperator = filterOperators;
            return this;
        }
        /// <summary>
        /// Each call gives the current filter a new values list, replacing earlier values for that
        /// filter only.
        /// </summary>
        public AdvancedFilterBuilder Values(Action<StringArrayBuilder> values)
        {
            var items = new List<string>();
            this.advancedfilterItem.Values = items;
            var builder = new StringArrayBuilder(this.advancedfilterItem.Values);
            if (values != null)
            {
                values(builder);
            }
            return this;
        }
        /// <summary>
        /// Appends the current filter and starts a new one, so settings made after the last Add are
        /// not stored.
        /// </summary>
        public void Add()
        {
            this.advancedfilterItems.Add(this.advancedfilterItem);
            this.advancedfilterItem = new AdvancedFilter();
        }
    }
    public class DrilledItemsBuilder
    {
        private DrillMembers drilledItems = new DrillMembers();
        private List<List<string>> drilledData = new List<List<string>>();
        private DrillValues drillValues = new DrillValues();

        private List<DrillMembers> drillMembers = new List<DrillMembers>();
        /// <summary>
        /// Keeps a reference to the caller's DrillMembers, so changes go to that object.
        /// </summary>
        public DrilledItemsBuilder(DrillMembers drilledItems)
        {
            this.drilledItems = drilledItems;
           
        }
      
        public DrilledItemsBuilder Values(Action<StringArrayBuilder> values)
        {
            var drillItems = new DrillValues();
            drilledItems.DrillValues = drillItems;
            this.drillValues = drillItems;
            var builder = new StringArrayBuilder(drillItems.Values);
            if (values != null)
            {
                values(builder);
            }
            return this;
        }
        public void Add()
        {
           
            drilledItems.DrillValues = drillValues;
            drillMembers.Add(drilledItems);
        }

    }

    public class FilterItemsBuilder
    {
        private FilterItems filterItems = new FilterItems();
        /// <summary>
        /// Writes into the FilterItems owned by the field being built, not into a copy.
        /// </summary>
        public FilterItemsBuilder(FilterItems filterItems)
        {
            this.filterItems = filterItems;
        }
        public FilterItemsBuilder FilterType(PivotFilterType filterType)
        {
            this.filterItems.FilterType = filterType;
            return this;
        }
        /// <summary>
        /// A new list replaces any earlier values for this filter. With a null action the list
        /// stays empty.
        /// </summary>
        public FilterItemsBuilder Values(Action<StringArrayBuilder> values)
        {
            var items = new List<string>();
            this.filterItems.Values = items;
            var builder = new StringArrayBuilder(this.filterItems.Values);
            if (values != null)
            {
                values(builder);
            }
            return this;
        }     
    }

    public class StringArrayBuilder
    {
        private List<string> values = new List<string>();
        /// <summary>
        /// Add writes into the caller's list directly. Duplicates and null strings are appended as
        /// given.
        /// </summary>
        public StringArrayBuilder(List<string> values)
        {
            this.values = values;
        }     
        public void Add(string value)
        {
            this.values.Add(value);
        }
    }

    public class AxisItemBuilder
    {
        private List<Field> fields = new List<Field>();
        private Field field = new Field();
        private DrillMembers drillMembers = new DrillMembers();

        /// <summary>
        /// Holds the axis list created by PivotDataSourceBuilder.Rows or Columns; fields reach it
        /// only through Add.
        /// </summary>
        public AxisItemBuilder(List<Field> fields)
        {
            this.fields = fields;         
        }

        public AxisItemBuilder FieldName(string fieldName)
        {
            this.field.FieldName = fieldName;
            return this;
        }
        public AxisItemBuilder FieldCaption(string fieldCaption)
        {
            this.field.FieldCaption = fieldCaption;
            return this;
        }
        public AxisItemBuilder ShowSubTotal(bool showSubTotal)
        {
            this.field.ShowSubTotal = showSubTotal;
            return this;
        }
        public AxisItemBuilder IsNamedSets(bool isNamedSets)
        {
            this.field.IsNamedSets = isNamedSets;
            return this;
        }
        /// <summary>
        /// Replaces the current field's FilterItems on every call.
        /// </summary>
        public AxisItemBuilder FilterItems(Action<FilterItemsBuilder> filterItems)
        {
            var items = new FilterItems();
            this.field.FilterItems = items;
            var builder = new FilterItemsBuilder(this.field.FilterItems);
            if (filterItems != null)
            {
                filterItems(builder);
            }
            return this;
        }
        /// <summary>
        /// Gives the current field a new advanced-filter list, replacing any earlier one on that
        /// field.
        /// </summary>
        public AxisItemBuilder AdvancedFilter(Action<AdvancedFilterBuilder> advancedFilter)
        {
            var items = new List<AdvancedFilter>();
            this.field.AdvancedFilter = items;
            var builder = new AdvancedFilterBuilder(this.field.AdvancedFilter);
            if (advancedFilter != null)
            {
                advancedFilter(builder);
            }
            return this;
        }
        
        public AxisItemBuilder SortOrder(SortOrder sortOrder)
        {
            this.field.SortOrder = sortOrder;
            return this;
        }
        
        /// <summary>
        /// Appends the current field and starts a new one. Setters called after this go to the next
        /// field, and anything set but never added is dropped.
        /// </summary>
        public void Add()
        {
            this.fields.Add(this.field);
            this.field = new Field();
        }
    }

    public class ValuesBuilder
    {
       private List<Field> fields = new List<Field>();
        private Field field = new Field();
        private MeasuresItems measureItems = new MeasuresItems();
        private List<MeasuresItems> measureItemCollection = new List<MeasuresItems>();
        /// <summary>
        /// Appends to the Values list created by PivotDataSourceBuilder.Values.
        /// </summary>
        public ValuesBuilder(List<Field> fields)
        {
            this.fields = fields;
        }
       
       public ValuesBuilder Axis(AxisName axis)
       {
           this.field.Axis = axis;
           return this;
       }
       public ValuesBuilder FieldName(string fieldName)
       {
           this.field.FieldName = fieldName;
           return this;
       }
       public ValuesBuilder FieldCaption(string fieldCaption)
       {
           this.field.FieldCaption = fieldCaption;
           return this;
       }
       public ValuesBuilder Format(string format)
       {
           this.field.Format = format;
           return this;
       }
       public ValuesBuilder FormatString(string formatString)
       {
           this.field.FormatString = formatString;
           return this;
       }
       public ValuesBuilder Formula(string formula)
       {
           this.field.Formula = formula;
           return this;
       }
       public ValuesBuilder IsCalculatedField(bool isCalculatedField)
       {
           this.field.IsCalculatedField = isCalculatedField;
           return this;
       }
       public ValuesBuilder SummaryType(PivotSummaryType summaryType)
       {
           this.field.SummaryType = summaryType;
           return this;
       }
       /// <summary>
       /// Gives the current value field a new measures list that MeasureItemBuilder appends into.
       /// </summary>
       public ValuesBuilder Measures(Action<MeasureItemBuilder> measures)
       {
           var items = new List<MeasuresItems>();
           this.field.Measures = items;
           var builder = new MeasureItemBuilder(this.field.Measures);
           if (measures != null)
           {
               measures(builder);
           }
           return this;
       }
       /// <summary>
       /// Same rule as the axis builder: Add commits the current field and starts a blank one.
       /// </summary>
       public void Add()
       {
           this.fields.Add(this.field);
           this.field = new Field();
       }
    }
    #endregion

    /// <summary>
    /// ExpandableObjectConverter lets designers show Height and Width as nested, editable entries.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PivotClientSize
    {
        /// <summary>
        /// Defaults used when no size is set: 685px high and 1000px wide. The strings are passed on
        /// as given, so they need a CSS unit such as "px" or "%".
        /// </summary>
        private string height = "685px";

        private string width = "1000px";
        
        /// <summary>
        /// Gets or sets Height.
        /// </summary>
        public string Height
        {
            get { return this.height; }
            set { this.height = value; }
        }

        /// <summary>
        /// Gets or sets Width.
        /// </summary>
        public string Width
        {
            get { return this.width; }
            set { this.width = value; }
        }
    }

    public class PivotClientSizeBuilder
    {
        private PivotClientSize size = new PivotClientSize();
        /// <summary>
        /// Writes into the caller's PivotClientSize. Values are not parsed or checked.
        /// </summary>
        public PivotClientSizeBuilder(PivotClientSize size)
        {
            this.size = size;
        }
        public PivotClientSizeBuilder Height(string height)
        {
            this.size.Height = height;
            return this;
        }
        public PivotClientSizeBuilder Width(string width)
        {
            this.size.Width = width;
            return this;
        }
    }

    /// <summary>
    /// Serializes the PivotClient control model
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PivotClientToolbarIconSettings
    {
        /// <summary>
        /// Field defaults must match each property's DefaultValue attribute. Most buttons start
        /// enabled.
        /// </summary>
        private bool enableAddReport = true;

        private bool enableNewReport = true;

        private bool enableRenameReport = true;

        private bool enableDBManipulation = true;

        private bool enableWordExport = true;

        private bool enableExcelExport = true;

        private bool enablePdfExport = true;

        private bool enableMDXQuery = true;

        /// <summary>
        /// Defer update starts off, matching its DefaultValue(false).
        /// </summary>
        private bool enableDeferUpdate = false;

        private bool enableSortOrFilterColumn = true;

        /// <summary>
        /// Full screen starts off, matching its DefaultValue(false).
        /// </summary>
        private bool enableFullScreen = false;

        private bool enableSortOrFilterRow = true;

        private bool enableChartTypes = true;

        private bool enableToggleAxis = true;

        private bool enableRemoveReport = true;
        
        /// <summary>
        /// Gets or sets to EnableNewReport.
        /// </summary>
        [JsonProperty("enableNewReport")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue(true)]
        public bool EnableNewReport
        {
            get
            {
                return this.enableNewReport;
            }
            set
            {
                this.enableNewReport = value;
            }
        }

        /// <summary>
        /// Gets or sets to EnableRenameReport.
        /// </summary>
        [JsonProperty("enableRenameReport")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue(true)]
        public bool EnableRenameReport
        {
            get
            {
                return this.enableRenameReport;
            }
            set
            {
                this.enableRenameReport = value;
            }
        }

        /// <summary>
        /// Gets or sets to EnableDBManipulation.
        /// </summary>
        [JsonProperty("enableDBManipulation")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue(true)]
        public bool EnableDBManipulation
        {
            get
            {
                return this.enableDBManipulation;
            }
            set
            {
                this.enableDBManipulation = value;
            }
        }

        /// <summary>
        /// Gets or sets to EnableWordExport.
        /// </summary>
        [JsonProperty("enableWordExport")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue(true)]
        public bool EnableWordExport
        {
            get
            {
                return this.enableWordExport;
            }
            set
            {
                this.enableWordExport = value;
            }
        }

        /// <summary>
        /// Gets or sets to EnableExcelExport.
        /// </summary>
        [JsonProperty("enableExcelExport")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue(true)]
        public bool EnableExcelExport
        {
            get
            {
                return this.enableExcelExport;
            }
            set
            {
                this.enableExcelExport = value;
            }
        }

        /// <summary>
        /// Gets or sets to EnablePdfExport.
        /// </summary>
        [JsonProperty("enablePdfExport")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue(true)]
        public bool EnablePdfExport
        {
            get
            {
                return this.enablePdfExport;
            }
            set
            {
                this.enablePdfExport = value;
            }
        }

        /// <summary>
        /// Gets or sets to EnableMDXQuery.
        /// </summary>
        [JsonProperty("enableMDXQuery")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue(true)]
        public bool EnableMDXQuery
        {
            get
            {
                return this.enableMDXQuery;
            }
            set
            {
                this.enableMDXQuery = value;
            }
        }

        /// <summary>
        /// Gets or sets to EnableDeferUpdate.
        /// </summary>
        [JsonProperty("enableDeferUpdate")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue(false)]
        public bool EnableDeferUpdate
        {
            get
            {
                return this.enableDeferUpdate;
            }
            set
            {
                this.enableDeferUpdate = value;
            }
        }

        /// <summary>
        /// Gets or sets EnableSortOrFilter.
        /// </summary>
        [JsonProperty("enableSortOrFilterColumn")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue(true)]
        public bool EnableSortOrFilterColumn
        {
            get
            {
                return this.enableSortOrFilterColumn;
            }
            set
            {
                this.enableSortOrFilterColumn = value;
            }
        }

        /// <summary>
        /// Gets or sets to EnableFullScreen.
        /// </summary>
        [JsonProperty("enableFullScreen")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue(false)]
        public bool EnableFullScreen
        {
            get
            {
                return this.enableFullScreen;
            }
            set
            {
                this.enableFullScreen = value;
            }
        }

        /// <summary>
        /// Gets or sets to EnableChartTypes.
        /// </summary>
        [JsonProperty("enableChartTypes")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue(true)]
        public bool EnableChartTypes
        {
            get
            {
                return this.enableChartTypes;
            }
            set
            {
                this.enableChartTypes = value;
            }
        }

        /// <summary>
        /// Gets or sets the enableSortOrFilterRow.
        /// </summary>
        [JsonProperty("enableSortOrFilterRow")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue(true)]
        public bool EnableSortOrFilterRow
        {
            get
            {
                return this.enableSortOrFilterRow;
            }
            set
            {
                this.enableSortOrFilterRow = value;
            }
        }

        /// <summary>
        /// Gets or sets to EnableAddReport.
        /// </summary>
        [JsonProperty("enableAddReport")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue(true)]
        public bool EnableAddReport
        {
            get
            {
                return this.enableAddReport;
            }
            set
            {
                this.enableAddReport = value;
            }
        }

        /// <summary>
        /// Gets or sets to EnableToggleAxis.
        /// </summary>
        [JsonProperty("enableToggleAxis")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue(true)]
        public bool EnableToggleAxis
        {
            get
            {
                return this.enableToggleAxis;
            }
            set
            {
                this.enableToggleAxis = value;
            }
        }

        /// <summary>
        /// Gets or sets to EnableRemoveReport.
        /// </summary>
        [JsonProperty("enableRemoveReport")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue(true)]
        public bool EnableRemoveReport
        {
            get
            {
                return this.enableRemoveReport;
            }
            set
            {
                this.enableRemoveReport = value;
            }
        }        
    }

    /// <summary>
    /// Every setter changes the instance passed to the constructor and returns this, so calls can
    /// be chained in any order.
    /// </summary>
    public class PivotClientToolbarIconSettingsBuilder
    {
        private PivotClientToolbarIconSettings toolbarIconSettings = new PivotClientToolbarIconSettings();

        /// <summary>
        /// The default instance from the field initializer is replaced by the caller's, so an
        /// unchanged option keeps the caller's value, not a fresh default.
        /// </summary>
        public PivotClientToolbarIconSettingsBuilder(PivotClientToolbarIconSettings toolbarIconSettings)
        {
            this.toolbarIconSettings = toolbarIconSettings;
        }

        public PivotClientToolbarIconSettingsBuilder EnableRemoveReport(bool enableRemoveReport)
        {
            this.toolbarIconSettings.EnableRemoveReport = enableRemoveReport;
            return this;
        }

        public PivotClientToolbarIconSettingsBuilder EnableChartTypes(bool enableChartTypes)
        {
            this.toolbarIconSettings.EnableChartTypes = enableChartTypes;
            return this;
        }

        public PivotClientToolbarIconSettingsBuilder EnableToggleAxis(bool enableToggleAxis)
        {
            this.toolbarIconSettings.EnableToggleAxis = enableToggleAxis;
            return this;
        }

        public PivotClientToolbarIconSettingsBuilder EnableSortOrFilterRow(bool enableSortOrFilterRow)
        {
            this.toolbarIconSettings.EnableSortOrFilterRow = enableSortOrFilterRow;
            return this;
        }

        public PivotClientToolbarIconSettingsBuilder EnableSortOrFilterColumn(bool enableSortOrFilterColumn)
        {
            this.toolbarIconSettings.EnableSortOrFilterColumn = enableSortOrFilterColumn;
            return this;
        }

        public PivotClientToolbarIconSettingsBuilder EnableFullScreen(bool enableFullScreen)
        {
            this.toolbarIconSettings.EnableFullScreen = enableFullScreen;
            return this;
        }

        public PivotClientToolbarIconSettingsBuilder EnableDeferUpdate(bool enableDeferUpdate)
        {
            this.toolbarIconSettings.EnableDeferUpdate = enableDeferUpdate;
            return this;
        }

        public PivotClientToolbarIconSettingsBuilder EnableMDXQuery(bool enableMDXQuery)
        {
            this.toolbarIconSettings.EnableMDXQuery = enableMDXQuery;
            return this;
        }

        public PivotClientToolbarIconSettingsBuilder EnablePdfExport(bool enablePdfExport)
        {
            this.toolbarIconSettings.EnablePdfExport = enablePdfExport;
            return this;
        }
        public PivotClientToolbarIconSettingsBuilder EnableExcelExport(bool enableExcelExport)
        {
            this.toolbarIconSettings.EnableExcelExport = enableExcelExport;
            return this;
        }

        public PivotClientToolbarIconSettingsBuilder EnableWordExport(bool enableWordExport)
        {
            this.toolbarIconSettings.EnableWordExport = enableWordExport;
            return this;
        }

        public PivotClientToolbarIconSettingsBuilder EnableDBManipulation(bool enableDBManipulation)
        {
            this.toolbarIconSettings.EnableDBManipulation = enableDBManipulation;
            return this;
        }

        public PivotClientToolbarIconSettingsBuilder EnableRenameReport(bool enableRenameReport)
        {
            this.toolbarIconSettings.EnableRenameReport = enableRenameReport;
            return this;
        }

        public PivotClientToolbarIconSettingsBuilder EnableNewReport(bool enableNewReport)
        {
            this.toolbarIconSettings.EnableNewReport = enableNewReport;
            return this;
        }

        public PivotClientToolbarIconSettingsBuilder EnableAddReport(bool enableAddReport)
        {
            this.toolbarIconSettings.EnableAddReport = enableAddReport;
            return this;
        }
    }
}
