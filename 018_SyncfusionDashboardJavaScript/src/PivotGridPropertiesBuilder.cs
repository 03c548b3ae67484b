using System;
using System.Collections.Generic;
using System.Web;
using System.ComponentModel;
using Syncfusion.Dashboard.JavaScript.Shared.Serializer;


namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>
    /// Represents typed  PivotGrid  control to render single dimensional data in data grid format.
    /// </summary>
    public class PivotGridPropertiesBuilder : IPropertiesBuilder, IHtmlString
    {
        /// <summary>
        /// Represents typed  PivotGrid  control to render single dimensional data in data grid format.
        /// </summary>
        public PivotGrid pivotGrid;

        #region PivotGridPropertiesBuilder
        /// <summary>
        /// Initializes a new instance of the <see cref="PivotGridPropertiesBuilder"/> class.
        /// </summary>
        /// <param name="pivotGrid">The pivot grid.</param>
        public PivotGridPropertiesBuilder(PivotGrid pivotGrid)
        {
            // Wraps a new PivotGrid built from the ID and model of the grid passed in, so every
            // setter below writes to the model of this new instance. A null argument throws here,
            // before any setting is applied.
            this.pivotGrid = new PivotGrid(pivotGrid.ID, pivotGrid.PivotGridModel);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PivotGridPropertiesBuilder"/> class.
        /// </summary>
        public PivotGridPropertiesBuilder()
        {

        }

        #endregion

        #region PivotGrid

        /// <summary>
        /// Sets the URL of the Pivot Grid.
        /// </summary>
        ///<param name="url">The URL.</param>
        public PivotGridPropertiesBuilder Url(string url)
        {
            // Each setter stores its argument unchanged and returns this so calls can be chained.
            // Calling the same setter twice keeps only the last value, and no setter checks for
            // null or empty input.
            pivotGrid.PivotGridModel.Url = url;
            return this;
        }

        /// <summary>
        /// Sets the CSS class of the Pivot Grid control.
        /// </summary>
        ///<param name="cssClass">The CSS class.</param>
        public PivotGridPropertiesBuilder CssClass(string cssClass)
        {
            pivotGrid.PivotGridModel.CssClass = cssClass;
            return this;
        }

        /// <summary>
        /// Enable or disable the responsiveness.
        /// </summary>
        ///<param name="enbleResponsive">The IsResponsive.</param>
        public PivotGridPropertiesBuilder IsResponsive(bool enbleResponsive)
        {
            pivotGrid.PivotGridModel.IsResponsive = enbleResponsive;
            return this;
        }

        /// <summary>
        /// Enable or disable the AdvancedFilter.
        /// </summary>
        ///<param name="enbleAdvancedFilter">The AdvancedFilter.</param>
        public PivotGridPropertiesBuilder EnableAdvancedFilter(bool enbleAdvancedFilter)
        {
            pivotGrid.PivotGridModel.EnableAdvancedFilter = enbleAdvancedFilter;
            return this;
        }

        /// <summary>
        /// Enable or disable the Conditional Formatting for Pivot Grid.
        /// </summary>
        /// <param name="enableConditionalFormatting">The EnableConditionalFormatting.</param>
        public PivotGridPropertiesBuilder EnableConditionalFormatting(bool enableConditionalFormatting)
        {
            pivotGrid.PivotGridModel.EnableConditionalFormatting = enableConditionalFormatting;
            return this;
        }

        /// <summary>
        /// Enable or disable the Cell Editing for Pivot Grid.
        /// </summary>
        /// <param name="enableCellEditing">The EnableCellEditing.</param>
        public PivotGridPropertiesBuilder EnableCellEditing(bool enableCellEditing)
        {
            pivotGrid.PivotGridModel.EnableCellEditing = enableCellEditing;
            return this;
        }

        /// <summary>
        /// Enable or disable the Cell Double Click for Pivot Grid.
        /// </summary>
        /// <param name="enableCellDoubleClick">The EnableCellDoubleClick.</param>
        public PivotGridPropertiesBuilder EnableCellDoubleClick(bool enableCellDoubleClick)
        {
            pivotGrid.PivotGridModel.EnableCellDoubleClick = enableCellDoubleClick;
            return this;
        }

        /// <summary>
        /// Sets Layout of Pivot Grid.
        /// </summary>
        /// <param name="Layout">The layout</param>
        public PivotGridPropertiesBuilder Layout(PivotGridLayout Layout)
        {
            // The enum value is stored as given and is not checked against the other display
            // settings.
            pivotGrid.PivotGridModel.Layout = Layout;
            return this;
        }

        /// <summary>
        /// Enable or disable the Cell Context for Pivot Grid.
        /// </summary>
        /// <param name="enableCellContext">The EnableCellContext.</param>
        public PivotGridPropertiesBuilder EnableCellContext(bool enableCellContext)
        {
            pivotGrid.PivotGridModel.EnableCellContext = enableCellContext;
            return this;
        }

        /// <summary>
        /// Enable or disable the Virtual Scrolling.
        /// </summary>
        ///<param name="enableVirtualScrolling">The Virtual Scrolling.</param>
        public PivotGridPropertiesBuilder EnableVirtualScrolling(bool enableVirtualScrolling)
        {
            pivotGrid.PivotGridModel.EnableVirtualScrolling = enableVirtualScrolling;
            return this;
        }

        /// <summary>
        /// Enable or disable the paging.
        /// </summary>
        ///<param name="enablePaging">The Paging.</param>
        public PivotGridPropertiesBuilder EnablePaging(bool enablePaging)
        {
            pivotGrid.PivotGridModel.EnablePaging = enablePaging;
            return this;
        }

        ///<summary>
        /// Sets the localization of the PivotGrid.
        /// </summary>
        public PivotGridPropertiesBuilder Locale(string localization)
        {
            // The locale string is stored as given. Nothing here checks that it names a known
            // culture.
            pivotGrid.PivotGridModel.Locale = localization;
            return this;
        }

        /// <summary>
        /// Sets the ID of the Pivot Table Field List.
        /// </summary>
        ///<param name="pivotTableFieldListID">The Pivot Table Field List ID.</param>
        public PivotGridPropertiesBuilder PivotTableFieldListID(string pivotTableFieldListID)
        {
            // Only the ID string is stored. Nothing here checks that a field list with this ID
            // exists on the page.
            pivotGrid.PivotGridModel.PivotTableFieldListID = pivotTableFieldListID;
            return this;
        }

        /// <summary>
        /// Enable or disable the right to left support of PivotGrid.
        /// </summary>
        ///<param name="enableRTL">The RTL.</param>
        public PivotGridPropertiesBuilder EnableRTL(bool enableRTL)
        {
            pivotGrid.PivotGridModel.EnableRTL = enableRTL;
            return this;
        }

        /// <summary>
        /// Enable or disable the display of built-in context menu .
        /// </summary>
        ///<param name="enableContextMenu">The enableContextMenu.</param>
        public PivotGridPropertiesBuilder EnableContextMenu(bool enableContextMenu)
        {
            pivotGrid.PivotGridModel.EnableContextMenu = enableContextMenu;
            return this;
        }
        
        /// <summary>
        /// Enable or disable JSON Rendering.
        /// </summary>
        ///<param name="enableJsonRendering">The JSON Rendering.</param>
        public PivotGridPropertiesBuilder EnableJSONRendering(bool enableJsonRendering)
        {
            pivotGrid.PivotGridModel.EnableJSONRendering = enableJsonRendering;
            return this;
        }
        
        /// <summary>
        /// Enable or disable GroupingBar.
        /// </summary>
        ///<param name="enableGroupingBar">The GroupingBar.</param>
        public PivotGridPropertiesBuilder EnableGroupingBar(bool enableGroupingBar)
        {
            pivotGrid.PivotGridModel.EnableGroupingBar = enableGroupingBar;
            return this;
        }

        /// <summary>
        /// Enable or disable column resizing.
        /// </summary>
        ///<param name="enableColumnResizing">Enable Column Resizing.</param>
        public PivotGridPropertiesBuilder EnableColumnResizing(bool enableColumnResizing)
        {
            pivotGrid.PivotGridModel.EnableColumnResizing = enableColumnResizing;
            return this;
        }

        /// <summary>
        /// Enable or disable Defer Update.
        /// </summary>
        ///<param name="enableDeferUpdate">Enable Defer Update.</param>
        public PivotGridPropertiesBuilder EnableDeferUpdate(bool enableDeferUpdate)
        {
            pivotGrid.PivotGridModel.EnableDeferUpdate = enableDeferUpdate;
            return this;
        }

        /// <summary>
        /// Enable or disable ToolTip.
        /// </summary>
        ///<param name="enableToolTip">The ToolTip.</param>
        public PivotGridPropertiesBuilder EnableToolTip(bool enableToolTip)
        {
            pivotGrid.PivotGridModel.EnableToolTip = enableToolTip;
            return this;
        }

        /// <summary>
        /// Enable or disable Tooltip Animation.
        /// </summary>
        ///<param name="enableToolTipAnimation">The enableToolTipAnimation.</param>
        public PivotGridPropertiesBuilder EnableToolTipAnimation(bool enableToolTipAnimation)
        {
            pivotGrid.PivotGridModel.EnableToolTipAnimation = enableToolTipAnimation;
            return this;
        }

        /// <summary>
        /// Enable or disable the  cell selection in the PivotGrid.
        /// </summary>
        ///<param name="enableCellSelection">The enableCellSelection.</param>
        public PivotGridPropertiesBuilder EnableCellSelection(bool enableCellSelection)
        {
            pivotGrid.PivotGridModel.EnableCellSelection = enableCellSelection;
            return this;
        }

        /// <summary>
        /// Enable or disable DrillThrough.
        /// </summary>
        ///<param name="enableDrillThrough">The DrillThrough.</param>
        public PivotGridPropertiesBuilder EnableDrillThrough(bool enableDrillThrough)
        {
            pivotGrid.PivotGridModel.EnableDrillThrough = enableDrillThrough;
            return this;
        }

        /// <summary>
        /// Enable or disable ColGrandTotal.
        /// </summary>
        ///<param name="enableColGrandTotal">The ColGrandTotal.</param>
        public PivotGridPropertiesBuilder EnableColumnGrandTotal(bool enableColGrandTotal)
        {
            pivotGrid.PivotGridModel.EnableColumnGrandTotal = enableColGrandTotal;
            return this;
        }

        /// <summary>
        /// Enable or disable RowGrandTotal.
        /// </summary>
        ///<param name="enableRowGrandTotal">The RowGrandTotal.</param>
        public PivotGridPropertiesBuilder EnableRowGrandTotal(bool enableRowGrandTotal)
        {
            pivotGrid.PivotGridModel.EnableRowGrandTotal = enableRowGrandTotal;
            return this;
        }

        /// <summary>
        /// Enable or disable CollapseByDefault.
        /// </summary>
        ///<param name="enableCollapseByDefault">The CollapseByDefault.</param>
        public PivotGridPropertiesBuilder EnableCollapseByDefault(bool enableCollapseByDefault)
        {
            pivotGrid.PivotGridModel.EnableCollapseByDefault = enableCollapseByDefault;
            return this;
        }

        /// <summary>
        /// Enable or disable GrandTotal.
        /// </summary>
        ///<param name="enableGrandTotal">The GrandTotal.</param>
        public PivotGridPropertiesBuilder EnableGrandTotal(bool enableGrandTotal)
        {
            pivotGrid.PivotGridModel.EnableGrandTotal = enableGrandTotal;
            return this;
        }

        /// <summary>
        /// Sets the custom Object.
        /// </summary>
        ///<param name="customObject">The customObject.</param>
        public PivotGridPropertiesBuilder CustomObject(Dictionary<string, object> customObject)
        {
            // Only the reference is stored, not a copy. Entries the caller adds or removes after
            // this call are seen by anything that reads the model later.
            pivotGrid.PivotGridModel.CustomObject = customObject;
            return this;
        }

        #endregion
        
        /// <summary>
        /// Sets the JSON Records.
        /// </summary>
        /// <value>The JSON Records.</value>
        /// <example>This sample shows how to set the JSONRecords property.
        /// <code>
        /// public ActionResult PivotGridDefault()
        /// {
        ///   Dictionary&lt;string,object&gt; jRecords = new Dictionary&lt;string,object&gt;();
        ///   jRecords.Add("FactInternetSales_DateKey", PivotControllerData.DateKey());
        ///   jRecords.Add("FactInternetSales_CustomerKey",PivotControllerData.CustomerKey());
        ///   jRecords.Add("FactInternetSales_ProductKey",PivotControllerData.ProductKey());
        ///   jRecords.Add("DimProduct_EnglishProductName",PivotControllerData.DimProductEnglishName());
        ///   jRecords.Add("DimCustomer_LastName",PivotControllerData.DimCustomerLastName());
        ///   jRecords.Add("DimDate_CalendarYear",PivotControllerData.DimDateCalendarYear());
        ///   jRecords.Add("DimDate_MonthNumberOfYear",PivotControllerData.DimDateMonthNumberOfYear());
        ///   jRecords.Add("DimGeography_City",PivotControllerData.DimGeographyCity());
        ///   jRecords.Add("FactInternetSales_SalesAmount",PivotControllerData.SalesAmount());
        ///   jRecords.Add("FactInternetSales_OrderQuantity",PivotControllerData.OrderQuantity());
        ///   jRecords.Add("FactInternetSales_UnitPrice", PivotControllerData.UnitPrice());
        ///   
        ///   PivotGridModel pivotGridModel = new PivotGridModel(){
        ///      JSONRecords =jRecords
        ///    };
        ///   ViewBag.model = pivotGridModel;
        ///   return View();
        /// }
        /// </code>
        /// </example>
        ///<param name="jsonRecords">The JSON Records.</param>
        public PivotGridPropertiesBuilder JSONRecords(Dictionary<string, object> jsonRecords)
        {
            // Only the reference is stored, as with CustomObject. In the example each key is a
            // table_column name mapped to that column's values.
            pivotGrid.PivotGridModel.JSONRecords = jsonRecords;
            return this;
        }
        
        /// <summary>
        /// Sets the Analysis Mode.
        /// </summary>
        /// <value>The Analysis Mode.</value> 
        /// <example>This sample shows how to set the AnalysisMode property.
        /// <code>
        /// public ActionResult PivotGridDefault()
        /// {
        ///  var serializer = new JavaScriptSerializer();
        ///  List&lt;StateDetails&gt; details = serializer.Deserialize&lt;List&lt;StateDetails&gt;&gt;(System.IO.File.ReadAllText(HttpContext.Server.MapPath("State.txt")));
        ///  ViewBag.model = new PivotGridModel()
        ///  {
        ///   DataSource = new PivotDataSource()
        ///   {
        ///     Rows = new List&lt;PivotRows&gt;(){
        ///                new PivotRows{
        ///                     Name="State",
        ///                     Caption="Order State",
        ///                     ExpandAll = true
        ///                 }
        ///             },
        ///    Columns = new List&lt;PivotColumns&gt;(){
        ///               new PivotColumns{
        ///                    Name = "Year",
        ///                     ExpandAll =true,
        ///                  }
        ///             },
        ///    Formatting = new List&lt;PivotFormattings&gt;(){
        ///              new PivotFormattings {
        ///                   Measure ="SalesAmount",
        ///                   CurrencyCode = "USD",
        ///                   Format="C2"
        ///               },
        ///               new PivotFormattings {
        ///                   Measure ="TotalOrders",
        ///                   CurrencyCode = "USD",
        ///                   Format="C2"
        ///               }
        ///           },
        ///    Values = new List&lt;PivotValues&gt;(){
        ///              new PivotValues{
        ///                   Name="SalesAmount",
        ///                   Caption="Sales Amount (USD)"
        ///                },
        ///                new PivotValues{
        ///                   Name="TotalOrders",
        ///                   Caption="Total Orders"
        ///               }
        ///           },
        ///    Calculations = new List&lt;PivotCalculations&gt;(){
        ///                 new PivotCalculations()
        ///                 {
        ///                     CalculatedFieldName="SalesAmount",
        ///                     Expression="[Measures].[Internet Sales Amount]",
        ///                     Caption ="Sales Amount (USD)"
        ///                 },
        ///                  new PivotCalculations()
        ///                 {
        ///                     CalculatedFieldName="TotalOrders",
        ///                     Expression="[Measures].[Internet Order Quantity]",
        ///                     Caption ="Total Orders"
        ///                 }
        ///                },
        ///    Records = details,
        ///    Cube = "WebDatas",
        ///   },
        ///   AnalysisMode = PivotAnalysisMode.Olap,
        ///   PageSettings = new PageSettings(){
        ///                 PageSize = 7,
        ///                 CurrentPage = 1,
        ///                 TotalRecordsCount = 2424
        ///               }
        ///} 
        ///return View();
        ///}
        /// </code>
        /// </example>
        ///<param name="analysisMode">The Analysis Mode.</param>
        public PivotGridPropertiesBuilder AnalysisMode(PivotAnalysisMode analysisMode)
        {
            // In the example, Olap mode is paired with a data source that names a Cube and lists
            // Calculations.
            pivotGrid.PivotGridModel.AnalysisMode = analysisMode;
            return this;
        }


        
        /// <summary>
        /// Sets the Operational Mode.
        /// </summary>
        /// <value>The Operational Mode.</value>
        /// <example>This sample shows how to set the OperationalMode property.
        /// <code>
        /// public ActionResult PivotGridDefault()
        /// {
        ///  var serializer = new JavaScriptSerializer();
        ///  List&lt;StateDetails&gt; details = serializer.Deserialize&lt;List&lt;StateDetails&gt;&gt;(System.IO.File.ReadAllText(HttpContext.Server.MapPath("State.txt")));
        ///  ViewBag.model = new PivotGridModel()
        ///  {
        ///   DataSource = new PivotDataSource()
        ///   {
        ///     Rows = new List&lt;PivotRows&gt;(){
        ///                new PivotRows{
        ///                     Name="State",
        ///                     Caption="Order State",
        ///                     ExpandAll = true
        ///                 }
        ///             },
        ///    Columns = new List&lt;PivotColumns&gt;(){
        ///               new PivotColumns{
        ///                    Name = "Year",
        ///                     ExpandAll =true,
        ///                  }
        ///             },
        ///    Formatting = new List&lt;PivotFormattings&gt;(){
        ///              new PivotFormattings {
        ///                   Measure ="SalesAmount",
        ///                   CurrencyCode = "USD",
        ///                   Format="C2"
        ///               },
        ///               new PivotFormattings {
        ///                   Measure ="TotalOrders",
        ///                   CurrencyCode = "USD",
        ///                   Format="C2"
        ///               }
        ///           },
        ///    Values = new List&lt;PivotValues&gt;(){
        ///              new PivotValues{
        ///                   Name="SalesAmount",
        ///                   Caption="Sales Amount (USD)"
        ///                },
        ///                new PivotValues{
        ///                   Name="TotalOrders",
        ///                   Caption="Total Orders"
        ///               }
        ///           },
        ///    Calculations = new List&lt;PivotCalculations&gt;(){
        ///                 new PivotCalculations()
        ///                 {
        ///                     CalculatedFieldName="SalesAmount",
        ///                     Expression="[Measures].[Internet Sales Amount]",
        ///                     Caption ="Sales Amount (USD)"
        ///                 },
        ///                  new PivotCalculations()
        ///                 {
        ///                     CalculatedFieldName="TotalOrders",
        ///                     Expression="[Measures].[Internet Order Quantity]",
        ///                     Caption ="Total Orders"
        ///                 }
        ///                },
        ///    Records = details,
        ///    Cube = "WebDatas",
        ///   },
        ///   AnalysisMode = PivotAnalysisMode.Olap,
        ///   PageSettings = new PageSettings(){
        ///                 PageSize = 7,
        ///                 CurrentPage = 1,
        ///                 TotalRecordsCount = 2424
        ///               },
        ///   OperationalMode = PivotOperationalMode.Client | PivotOperationalMode.Sorting | PivotOperationalMode.Paging,
        ///} 
        ///return View();
        ///}
        /// </code>
        /// </example>
        ///<param name="operationalMode">The operational mode for pivotgrid.</param>
        public PivotGridPropertiesBuilder OperationalMode(PivotOperationalMode operationalMode)
        {
            // The example combines several modes with |, and the whole combined value is stored in
            // one assignment. A later call replaces the combination rather than adding to it.
            pivotGrid.PivotGridModel.OperationalMode = operationalMode;
            return this;
        }

        /// <summary>
        /// Sets the HyperlinkSettings
        /// </summary>
        ///<param name="hyperlinksettings">The HyperlinkSettings.</param>
        /// <example>This sample shows how to set the HyperlinkSettings.
        /// <code>
        /// &lt;script id="headerTemplate" type="text/template"&gt;
        ///    &lt;div style="text-align:center"&gt;
        ///     &lt;a href="${Url}?Value=${Value}" target=$${Target}&gt;Category 
        ///        &lt;img src="${Url}/Content/ImageEditor/Categories/${src}.jpg" width="25" height="25" align="top" onclick="openNewTab('${PivotContextInfo.Url}/HyperlinkSettings/Index?Value=${Value}', event)" /&gt; 
        ///     &lt;/a&gt; 
        ///   &lt;/div&gt;
        ///&lt;/script&gt;
        /// @(
        ///Html.EJ().PivotGrid&lt;object&gt;("pivotgrid")
        ///    .Url(Url.Action("EditPivotGrid"))       
        ///    .EnableDeferUpdate(true)
        ///    .AnalysisMode(PivotAnalysisMode.Olap)
        ///    .DataSource(ds =&gt; 
        ///     {
        ///      ds.Rows =new List&lt;PivotRows&gt;(){
        ///              new PivotRows(){
        ///                   Name ="CurrencyKey",
        ///                     Caption="Currency Key",
        ///                     ExpandAll = false
        ///                  }
        ///         };
        ///      ds.Columns = new List&lt;PivotColumns&gt;(){
        ///              new PivotColumns(){
        ///                    Name = "CalendarYear",
        ///                     ExpandAll =false,
        ///                  }
        ///         };
        ///      ds.Values = new List&lt;PivotValues&gt;(){
        ///               new PivotValues(){
        ///                    Name="OrderQuantity",
        ///                    Caption="Sum of Order Quantity"
        ///                 }
        ///              };                
        ///      ds.Cube =ViewBag.CubeName;
        ///      ds.ConnectionString =Session["ConnectionString"].ToString();
        ///    })
        ///    .HyperlinkSettings(settings=&gt;
        ///      { 
        ///        //Sets the HyperlinkSetting      
        ///        settings.CaptionTemplate("headerTemplate")        
        ///        .Selector("tr:nth-child(5) &lt; td:last,tr:nth-child(2) &lt; td:nth-child(3), .e-valuecelldiv")
        ///        .Target("NewWindow")
        ///        .Url(url);
        ///      }).IsResponsive(true)            
        ///    .EnableAdvancedFilter(false) 
        ///    .Render() 
        ///  )
        /// </code>
        /// </example>
        public PivotGridPropertiesBuilder HyperlinkSettings(Action<HyperlinkSettingsBuilder> hyperlinksettings)
        {
            // This replaces any HyperlinkSettings already on the model with a freshly constructed
            // object, even when the callback is null. A second call therefore discards whatever
            // the first call configured.
            Models.HyperlinkSettings hyperlinksetting = new Models.HyperlinkSettings();
            // The settings are attached before the callback runs, and the builder writes into this
            // same object. The caller's changes are on the model as soon as the callback returns,
            // with nothing to copy back.
            pivotGrid.PivotGridModel.HyperlinkSettings = hyperlinksetting;
            var hyperlinksettingsBuilder = new HyperlinkSettingsBuilder(hyperlinksetting);
            // A null callback leaves the new settings object at its constructed defaults.
            if (hyperlinksettings != null)
            {
                hyperlinksettings(hyperlinksettingsBuilder);
            }
            return this;
        }


        /// <summary>
        /// Sets the frozen settings of the Pivot Grid control.
        /// </summary>
        ///<param name="frozenheadersettings">FrozenHeaderSettings.</param>
        public PivotGridPropertiesBuilder FrozenHeaderSettings(Action<FrozenHeaderSettingsBuilder> frozenheadersettings)
        {
            // This uses the same replace-then-configure order as HyperlinkSettings. Any earlier
            // frozen-header settings are dropped, and a null callback leaves defaults attached.
            Models.FrozenHeaderSettings frozenheadersetting = new Models.FrozenHeaderSettings();
            pivotGrid.PivotGridModel.FrozenHeaderSettings = frozenheadersetting;
            var frozensettingsBuilder = new FrozenHeaderSettingsBuilder(frozenheadersetting);
            if (frozenheadersettings != null)
            {
                frozenheadersettings(frozensettingsBuilder);
            }
            return this;
        }

        /// <summary>
        /// Sets the value sort settings of the Pivot Grid control.
        /// </summary>
        ///<param name="valuesortsettings">The ValueSortSettings.</param>
        public PivotGridPropertiesBuilder ValueSortSettings(Action<ValueSortSettingsBuilder> valuesortsettings)
        {
            // A new ValueSortSettings replaces the previous one before the callback runs, so
            // settings never carry over between calls.
            Models.ValueSortSettings valuesortsetting = new Models.ValueSortSettings();
            pivotGrid.PivotGridModel.ValueSortSettings = valuesortsetting;
            var valuesortsettingsBuilder = new ValueSortSettingsBuilder(valuesortsetting);
            if (valuesortsettings != null)
            {
                valuesortsettings(valuesortsettingsBuilder);
            }
            return this;
        }

        /// <summary>
        /// Sets the collection of conditional format settings option of the Pivot Grid.
        /// </summary>
        ///<param name="conditionalformatsettings">ConditionalFormatSettings.</param>
        public PivotGridPropertiesBuilder ConditionalFormatSettings(Action<ConditionalFormatSettingsBuilder> conditionalformatsettings)
        {
            // Conditional format settings are rebuilt from scratch on every call. Rules from an
            // earlier call are lost even when this callback adds none.
            Models.ConditionalFormatSettings conditionalformatsetting = new Models.ConditionalFormatSettings();
            pivotGrid.PivotGridModel.ConditionalFormatSettings = conditionalformatsetting;
            var conditionalformatsettingsBuilder = new ConditionalFormatSettingsBuilder(conditionalformatsetting);
            if (conditionalformatsettings != null)
            {
                conditionalformatsettings(conditionalformatsettingsBuilder);
            }
            return this;
        }

        /// <summary>
        /// Set the all server (namespace) method settings.
        /// </summary>
        ///<param name="servicemethodsettings">ServiceMethodSettings.</param>
        public PivotGridPropertiesBuilder ServiceMethodSettings(Action<PivotGridServiceMethodsBuilder> servicemethodsettings)
        {
            // The model gets a new service-methods object holding that type's defaults, and the
            // callback then overrides individual names. A null callback resets every name to its
            // default.
            Models.PivotGridServiceMethods PivotGridSMethods = new Models.PivotGridServiceMethods();
            pivotGrid.PivotGridModel.ServiceMethodSettings = PivotGridSMethods;
            var wServicemethodsBuilder = new PivotGridServiceMethodsBuilder(PivotGridSMethods);
            if (servicemethodsettings != null)
            {
                servicemethodsettings(wServicemethodsBuilder);
            }
            return this;
        }

        /// <summary>
        /// Sets the data source option of the Pivot Grid.
        /// </summary>
        ///<param name="dataSource">The DataSource.</param>
        public PivotGridPropertiesBuilder DataSource(Action<PivotDataSourceBuilder> dataSource)
        {
            // The data source is replaced, not merged. Rows, columns, values and connection
            // details set by an earlier DataSource call are gone once this runs, even with a null
            // callback.
            Models.PivotDataSource pivotDataSource = new Models.PivotDataSource();
            pivotGrid.PivotGridModel.DataSource = pivotDataSource;
            var pivotDataSourceBuilder = new PivotDataSourceBuilder(pivotDataSource);
            if (dataSource != null)
            {
                dataSource(pivotDataSourceBuilder);
            }
            return this;
        }

        /// <summary>
        /// Sets the client side events of the Pivot Grid control.
        /// </summary>
        ///<param name="clientSideEvents">The ClientSideEvents.</param> 
        public PivotGridPropertiesBuilder ClientSideEvents(Action<PivotGridClientSideEventsBuilder> clientSideEvents)
        {

            // Unlike the settings methods above, this creates no new object. The events builder
            // writes straight into the grid model, so repeated calls overwrite only the handlers
            // they name and keep the rest.
            var clientsidebuilder = new PivotGridClientSideEventsBuilder(pivotGrid.PivotGridModel);
            if (clientSideEvents != null)
            {
                clientSideEvents(clientsidebuilder);
            }
            return this;
        }

        /// <summary>
        /// Renders the component.
        /// </summary>
        public void Render()
        {
            // Render and ToHtmlString both read the wrapped grid. Setters called after either one
            // do not change output that was already produced by that call.
            pivotGrid.Render();
        }
        
        /// <summary>
        /// Razor writes an IHtmlString without HTML-encoding it, so a view can output the builder
        /// with @( ... ) and get the grid markup as is.
        /// </summary>
        public string ToHtmlString()
        {
            return pivotGrid.ToHtmlString();
        }
    }
}
