using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Web;
using Syncfusion.Dashboard.JavaScript;
using Syncfusion.Dashboard.JavaScript.Models;
using System.Data.OleDb;
using Syncfusion.Dashboard.JavaScript.Olap.Models;
namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>
    /// EJExtensions class that contains the methods for rendering the Olap controls.
    /// </summary>
    public static class EJExtension
    {
        /// <summary>
        /// The model starts empty, and the returned builder fills it through chained calls. Output
        /// is the shared static writer at the time of the call.
        /// </summary>
        public static PivotClientPropertiesBuilder PivotClient(this Pivot ej, string id)
        {
            Syncfusion.Dashboard.JavaScript.Models.PivotClientProperties prop = new Syncfusion.Dashboard.JavaScript.Models.PivotClientProperties();
            // The builder constructor makes its own PivotClient over the same model object, so the
            // instance created here serves only to pass the id and the model.
            return new PivotClientPropertiesBuilder(new PivotClient(id, prop) { Output = Output });
        }
        /// <summary>
        /// This overload takes a fully built model instead of a builder and renders it as given.
        /// </summary>
        public static PivotClient PivotClient(this Pivot ej, string id, Syncfusion.Dashboard.JavaScript.Models.PivotClientProperties model)
        {
            return new PivotClient(id, model) { Output = Output };
        }

        // Pivot Gauge Method
        public static Olap.PivotGaugePropertiesBuilder PivotGauge(this Pivot ej, string id)
        {
            Syncfusion.Dashboard.JavaScript.Olap.Models.PivotGaugeProperties prop = new Syncfusion.Dashboard.JavaScript.Olap.Models.PivotGaugeProperties();
            return new Olap.PivotGaugePropertiesBuilder(new PivotGauge(id, prop) { Output = Output });
        }
        public static PivotGauge PivotGauge(this Pivot ej, string id, Syncfusion.Dashboard.JavaScript.Olap.Models.PivotGaugeProperties model)
        {
            return new PivotGauge(id, model) { Output = Output };
        }
        /// <summary>
        /// The same pattern applies here: a fresh empty model is wrapped in a builder for fluent
        /// configuration.
        /// </summary>
        public static PivotChartPropertiesBuilder PivotChart(this Pivot ej, string id)
        {
            Syncfusion.Dashboard.JavaScript.Models.PivotChartProperties prop = new Syncfusion.Dashboard.JavaScript.Models.PivotChartProperties();
            return new PivotChartPropertiesBuilder(new PivotChart(id, prop) { Output = Output });
        }

        //Renderers the PivotChart with model paramater
        public static PivotChart PivotChart(this Pivot ej, string id, Syncfusion.Dashboard.JavaScript.Models.PivotChartProperties model)
        {
            return new PivotChart(id, model) { Output = Output };
        }
        public static PivotGridPropertiesBuilder PivotGrid(this Pivot ej, string id)
        {
            Syncfusion.Dashboard.JavaScript.Models.PivotGridProperties prop = new Syncfusion.Dashboard.JavaScript.Models.PivotGridProperties();
            return new PivotGridPropertiesBuilder(new PivotGrid(id, prop) { Output = Output });
        }

        //Renderers the PivotGrid with model paramater
        public static PivotGrid PivotGrid(this Pivot ej, string id, Syncfusion.Dashboard.JavaScript.Models.PivotGridProperties model)
        {
            return new PivotGrid(id, model) { Output = Output };
        }
        /// <summary>
        /// This is one static writer shared by every control created through these extensions. All
        /// threads and requests see the last value assigned, so it must be set before the factory
        /// methods run.
        /// </summary>
        public static TextWriter Output { get; set; }

        /// <summary>
        /// The pager follows the same factory pattern: an empty model plus a builder.
        /// </summary>
        public static PivotPagerPropertiesBuilder PivotPager(this Pivot ej, string id)
        {
            Syncfusion.Dashboard.JavaScript.Models.PivotPagerProperties prop = new Syncfusion.Dashboard.JavaScript.Models.PivotPagerProperties();
            return new PivotPagerPropertiesBuilder(new PivotPager(id, prop) { Output = Output });
        }

        //Renderers the PivotPager with model paramater
        public static PivotPager PivotPager(this Pivot ej, string id, Syncfusion.Dashboard.JavaScript.Models.PivotPagerProperties model)
        {
            return new PivotPager(id, model) { Output = Output };
        }
        /// <summary>
        /// PivotSchemaDesignerProperties is used without the Models prefix, unlike the sibling
        /// factories.
        /// </summary>
        public static PivotSchemaDesignerPropertiesBuilder PivotSchemaDesigner(this Pivot ej, string id)
        {
            PivotSchemaDesignerProperties prop = new PivotSchemaDesignerProperties();
            return new PivotSchemaDesignerPropertiesBuilder(new PivotSchemaDesigner(id, prop) { Output = Output });
        }

        //Renderers the PivotSchemaDesigner with model paramater
        public static PivotSchemaDesigner PivotSchemaDesigner(this Pivot ej, string id, PivotSchemaDesignerProperties model)
        {
            return new PivotSchemaDesigner(id, model) { Output = Output };
        }
        /// <summary>
        /// The tree map uses the same pattern: an empty model wrapped by its builder.
        /// </summary>
        public static PivotTreeMapPropertiesBuilder PivotTreeMap(this Pivot ej, string id)
        {
            Syncfusion.Dashboard.JavaScript.Models.PivotTreeMapProperties prop = new Syncfusion.Dashboard.JavaScript.Models.PivotTreeMapProperties();
            return new PivotTreeMapPropertiesBuilder(new PivotTreeMap(id, prop) { Output = Output });
        }

        //Renderers the PivotTreeMap with model paramater
        public static PivotTreeMap PivotTreeMap(this Pivot ej, string id, Syncfusion.Dashboard.JavaScript.Models.PivotTreeMapProperties model)
        {
            return new PivotTreeMap(id, model) { Output = Output };
        }
    }

    #region Pivot Client
    /// <summary>
    /// Initializes a new instance of the PivotClientClientSideEventsBuilder
    /// class which is used to configure the client side events of the pivot client
    /// </summary>
    /// <param name="pivotClientProp">The pivotclient object.</param>
    public class PivotClientClientSideEventsBuilder
    {

        /// <summary>
        /// The events are stored directly on the client model rather than in a separate settings
        /// object, so setting one replaces any earlier handler for that event.
        /// </summary>
        Syncfusion.Dashboard.JavaScript.Models.PivotClientProperties pivotClientModel;

        /// <summary>
        /// The model is held by reference, so event names written here appear on the control that
        /// owns this model.
        /// </summary>
        public PivotClientClientSideEventsBuilder(Syncfusion.Dashboard.JavaScript.Models.PivotClientProperties pivotClientProp)
        {
            pivotClientModel = pivotClientProp;
        }

        /// <summary>
        /// BeforeServiceInvoke - This event is triggered when the PivotClient sends request to the server.
        /// </summary>
        /// <param name="beforeServiceInvoke">The event is triggered before sending a request to the server.</param>
        public PivotClientClientSideEventsBuilder BeforeServiceInvoke(string beforeServiceInvoke)
        {
            pivotClientModel.BeforeServiceInvoke = beforeServiceInvoke;
            return this;
        }

        /// <summary>
        /// AfterServiceInvoke.
        /// This event is triggered when the PivotClient receives response from the server.
        /// </summary>
        /// <param name="afterServiceInvoke">The event is triggered after the client receives a response from the server.</param>
        public PivotClientClientSideEventsBuilder AfterServiceInvoke(string afterServiceInvoke)
        {
            pivotClientModel.AfterServiceInvoke = afterServiceInvoke;
            return this;
        }

        /// <summary>
        /// Load.
        /// This event is triggered before loading PivotClient.
        /// </summary>
        /// <param name="load">The event is triggered before the PivotClient gets loaded.</param>
        public PivotClientClientSideEventsBuilder Load(string load)
        {
            pivotClientModel.Load = load;
            return this;
        }

        /// <summary>
        /// ChartLoad - This event is triggered before loading the client chart.
        /// </summary>
        /// <param name="chartLoad">The event is triggered before the client chart gets loaded.</param>
        public PivotClientClientSideEventsBuilder ChartLoad(string chartLoad)
        {
            pivotClientModel.ChartLoad = chartLoad;
            return this;
        }

        /// <summary>
        /// TreeMapLoad.
        /// This event is triggered before loading the client TreeMap.
        /// </summary>
        /// <param name="treeMapLoad">The event is triggered before the client TreeMap gets loaded.</param>
        public PivotClientClientSideEventsBuilder TreeMapLoad(string treeMapLoad)
        {
            pivotClientModel.TreeMapLoad = treeMapLoad;
            return this;
        }

        /// <summary>
        /// RenderSuccess.
        /// This event is triggered when the PivotClient control is successfully rendered.
        /// </summary>
        /// <param name="renderSuccess">The event is triggered when the PivotClient control is successfully rendered.</param>
        public PivotClientClientSideEventsBuilder RenderSuccess(string renderSuccess)
        {
            pivotClientModel.RenderSuccess = renderSuccess;
            return this;
        }

        /// <summary>
        /// RenderFailure.
        /// This event is triggered when the PivotClient control is failed to render.
        /// </summary>
        /// <param name="renderFailure">The event is triggered when the PivotClient control fails to render.</param>
        public PivotClientClientSideEventsBuilder RenderFailure(string renderFailure)
        {
            pivotClientModel.RenderFailure = renderFailure;
            return this;
        }

        /// <summary>
        /// RenderComplete.
        /// This event is triggered after the PivotClient get rendered.
        /// </summary>
        /// <param name="renderComplete">The event is triggered after the PivotClient gets rendered completely.</param>
        public PivotClientClientSideEventsBuilder RenderComplete(string renderComplete)
        {
            pivotClientModel.RenderComplete = renderComplete;
            return this;
        }

        /// <summary>
        /// BeforeExport.
        /// This event is triggered before the PivotClient get exported.
        /// </summary>
        /// <param name="beforeExport">The event is triggered before the PivotClient gets exported.</param>
        public PivotClientClientSideEventsBuilder BeforeExport(string beforeExport)
        {
            pivotClientModel.BeforeExport = beforeExport;
            return this;
        }

        /// <summary>
        /// SaveReport.
        /// This event is triggered before the saving the report.
        /// </summary>
        /// <param name="saveReport">The event is triggered before the report gets saved.</param>
        public PivotClientClientSideEventsBuilder SaveReport(string saveReport)
        {
            pivotClientModel.SaveReport = saveReport;
            return this;
        }

        /// <summary>
        /// LoadReport.
        /// This event is triggered before loading the report.
        /// </summary>
        /// <param name="loadReport">The event is triggered before the report gets loaded.</param>
        public PivotClientClientSideEventsBuilder LoadReport(string loadReport)
        {
            pivotClientModel.LoadReport = loadReport;
            return this;
        }

        /// <summary>
        /// FetchReport.
        /// This event is triggered before fetching the report lists from server.
        /// </summary>
        /// <param name="fetchReport">The event is triggered before the report lists gets fetched from the server.</param>
        public PivotClientClientSideEventsBuilder FetchReport(string fetchReport)
        {
            pivotClientModel.FetchReport = fetchReport;
            return this;
        }

        /// <summary>
        /// Destroy.
        /// This event is triggered before destroying the Pivot Client control.
        /// </summary>
        /// <param name="destroy">The event is triggered when Pivot Client control gets destroyed.</param>
        public PivotClientClientSideEventsBuilder Destroy(string destroy)
        {
            pivotClientModel.Destroy = destroy;
            return this;
        }
    }

    /// <summary>
    /// Initializes a new instance of the PivotClientPropertiesBuilder
    /// class which is used to configure the design properties of the pivot client
    /// </summary>
    /// <param name="pivotClient">The PivotClient object.</param>
    public class PivotClientPropertiesBuilder : IPropertiesBuilder, IHtmlString
    {
        /// <summary>
        /// This field is public and mutable. Any builder method that runs after it is reassigned
        /// writes to the new instance.
        /// </summary>
        public PivotClient pivotClient;

        /// <summary>
        /// A new PivotClient is built from the argument's ID and model, so both instances share one
        /// model object. Properties set on the argument object other than ID and model are not
        /// carried over.
        /// </summary>
        public PivotClientPropertiesBuilder(PivotClient pivotClient)
        {
            this.pivotClient = new PivotClient(pivotClient.ID, pivotClient.PivotClientModel);
        }

        /// <summary>
        /// With this constructor pivotClient stays null, and every builder method and Render then
        /// throw until the field is assigned.
        /// </summary>
        public PivotClientPropertiesBuilder()
        {
        }

        /// <summary>
        /// Url - Gets or sets the Url of the Pivot Client.
        /// </summary>
        /// <param name="url">The default request URL configured in the Pivot Client.</param>
        public PivotClientPropertiesBuilder Url(string url)
        {
            this.pivotClient.PivotClientModel.Url = url;
            return this;
        }

        /// <summary>
        /// Title - Gets or sets the title of the Pivot Client.
        /// </summary>
        /// <param name="title">The title of the Pivot Client can be set trough this property.</param>
        public PivotClientPropertiesBuilder Title(string title)
        {
            this.pivotClient.PivotClientModel.Title = title;
            return this;
        }

        /// <summary>
        /// CssClass - Gets or sets the CssClass method of the pivot client.
        /// </summary>
        /// <param name="cssClass">The cascading style sheet class name of the Pivot Client can be set trough this 
        /// property.</param>
        public PivotClientPropertiesBuilder CssClass(string cssClass)
        {
            this.pivotClient.PivotClientModel.CssClass = cssClass;
            return this;
        }

        /// <summary>
        /// Localization - Localization based on the specific language can be configured through this property. 
        /// </summary>
        /// <param name="localization">Localization based on the specific locale can be configured through this 
        /// method.</param>
        public PivotClientPropertiesBuilder Locale(string localization)
        {
            this.pivotClient.PivotClientModel.Locale = localization;
            return this;
        }

        /// <summary>
        /// MemberEditorPageSize - Gets or sets the member editor page size that deals with the page size in the 
        /// member editor. 
        /// </summary>
        /// <param name="memberEditorPageSize">The member editor page size can be configured through this method 
        /// and it deals with the page size in the member editor.</param>
        public PivotClientPropertiesBuilder MemberEditorPageSize(int memberEditorPageSize)
        {
            this.pivotClient.PivotClientModel.MemberEditorPageSize = memberEditorPageSize;
            return this;
        }

        /// <summary>
        /// GridLayout - Gets or sets the Grid layout of the pivot grid. 
        /// </summary>
        /// <param name="gridLayout">It can be any of the three types that is Classic, Zen or Femile.</param>
        public PivotClientPropertiesBuilder GridLayout(PivotGridLayout gridLayout)
        {
            this.pivotClient.PivotClientModel.GridLayout = gridLayout;
            return this;
        }


        /// <summary>
        /// ChartType - Gets or sets the Chart Type of the pivot chart. 
        /// </summary>
        /// <param name="chartType">It can be any of the the types like AreaRange, Area, Arearangespline, 
        /// Arearangesplinearea, Bar,Bubble, Column, 
        /// CylinderBar, ConeBar, ColumnThreeD, Line, Pie, Scatter,Spline, Splinearea, Doughnut,	Doughnut3D,
        /// Stackedarea, Stackedarea100, Stackedbar, Stackedbar100, StackedColumn, StackedColumn100,
        /// StackedCylinder, StackedCone, CylinderColumn, ConeColumn, StackedCylinder100,StackedCone100,
        /// StackedColumn3D, StackedColumn3D100, Stepline, 
        /// Waterfall.</param>
        public PivotClientPropertiesBuilder ChartType(PivotChartType chartType)
        {
            this.pivotClient.PivotClientModel.ChartType = chartType;
            return this;
        }

        /// <summary>
        /// AnalysisMode - Gets or sets the Analysis Mode of the Pivot Client.
        /// </summary>
        /// <param name="analysisMode">It may be Olap mode or PivotAnalysis mode.</param>
        public PivotClientPropertiesBuilder AnalysisMode(PivotAnalysisMode analysisMode)
        {
            this.pivotClient.PivotClientModel.AnalysisMode = analysisMode;
            return this;
        }

        /// <summary>
        /// OperationalMode - Gets or sets the PivotClient Operational Mode.
        /// </summary>
        /// <param name="operationalMode">It may be SSAS or Flat Data Mode.</param>
        public PivotClientPropertiesBuilder OperationalMode(PivotOperationalMode operationalMode)
        {
            this.pivotClient.PivotClientModel.OperationalMode = operationalMode;
            return this;
        }


        /// <summary>
        /// DataSource - Gets or sets the properties of the Datasource.
        /// </summary>
        /// <param name="dataSource"> It can be set through the PivotDatasource properties.
        /// Refer the PivotDataSource properties</param>
        public PivotClientPropertiesBuilder DataSource(Action<PivotDataSourceBuilder> dataSource)
        {
            // Each call starts from a new data source, so repeated DataSource calls discard
            // earlier settings instead of merging with them.
            Syncfusion.Dashboard.JavaScript.Models.PivotDataSource dataSourceSettings = new Syncfusion.Dashboard.JavaScript.Models.PivotDataSource();
            pivotClient.PivotClientModel.DataSource = dataSourceSettings;
            PivotDataSourceBuilder datasourceProperties = new PivotDataSourceBuilder(dataSourceSettings);
            // A null action still attaches an empty data source with default values, rather than
            // leaving the model's data source unset.
            if (dataSource != null) dataSource(datasourceProperties);
            return this;
        }

        /// <summary>
        /// DisplaySettings - Gets or sets the visiblity and default mode of the Pivot Client.
        /// </summary>
        /// <param name="displaysettings">Through this option, the display of the pivot client design can be set. 
        /// 'Refer the DisplaySettings properties'</param>

        public PivotClientPropertiesBuilder DisplaySettings(Action<PivotClientDisplayOptionsBuilder> displaysettings)
        {
            // As with DataSource, every call replaces the display settings with a new default
            // object before the action edits it.
            PivotClientDisplayOptions displaySettings = new PivotClientDisplayOptions();
            pivotClient.PivotClientModel.DisplaySettings = displaySettings;
            PivotClientDisplayOptionsBuilder display = new PivotClientDisplayOptionsBuilder(displaySettings);
            // Passing null attaches an all-default PivotClientDisplayOptions, with Mode Table and
            // DefaultView GridView.
            if (displaysettings != null) displaysettings(display);
            return this;
        }
        /// <summary>
        /// ToolbarIconSettings - Gets or sets the unordered list of toolbar items that need to be hidden
        /// in the PivotClient. 
        /// The available values are NewReport,OpenReport, SaveReport,ChartView, GridView, Design, 
        /// ShowFieldList,
        /// ShowFilterList,Excel, PDF, CSV, Print, Cut, Copy, Pivot.
        /// </summary>
        /// <param name="toolbariconsettings">Through this option, the toolbar iteams to be hidden can be set using
        /// PivotClientToolbarIconSettings properties</param>
        public PivotClientPropertiesBuilder ToolbarIconSettings(Action<PivotClientToolbarIconSettingsBuilder> toolbariconsettings)
        {
            // Each call resets the toolbar icon settings to a fresh object, so hidden items from
            // an earlier call are lost.
            PivotClientToolbarIconSettings toolbarIconSettings = new PivotClientToolbarIconSettings();
            pivotClient.PivotClientModel.ToolbarIconSettings = toolbarIconSettings;
            PivotClientToolbarIconSettingsBuilder toolbarIconsettings = new PivotClientToolbarIconSettingsBuilder(toolbarIconSettings);
            if (toolbariconsettings != null) toolbariconsettings(toolbarIconsettings);
            return this;
        }

        /// <summary>
        /// Size - Gets or sets the Pivot Client size.
        /// </summary>
        /// <param name="size">The width and height of the Pivot Client can be configured through the PivotClientSize 
        /// property.</param>
        public PivotClientPropertiesBuilder size(Action<PivotClientSizeBuilder> size)
        {
            // Each call replaces any earlier size with a fresh object.
            PivotClientSize clientSize = new PivotClientSize();
            pivotClient.PivotClientModel.Size = clientSize;
            PivotClientSizeBuilder pivotClientSize = new PivotClientSizeBuilder(clientSize);
            if (size != null) size(pivotClientSize);
            return this;
        }

        /// <summary>
        /// ServiceMethodSettings - Gets or sets the Pivot Client service method settings.
        /// </summary>
        /// <param name="servicemethodsettings">Service method settings are configured through this option.
        /// Refer the PivotClientServiceMethods</param>
        public PivotClientPropertiesBuilder ServiceMethodSettings(Action<PivotClientServiceMethodsBuilder> servicemethodsettings)
        {
            // Each call attaches new service method settings. Any action name the lambda does not
            // set falls back to its default, such as "InitializeClient".
            PivotClientServiceMethods serviceMethodSettings = new PivotClientServiceMethods();
            pivotClient.PivotClientModel.ServiceMethodSettings = serviceMethodSettings;
            PivotClientServiceMethodsBuilder serviceMethods = new PivotClientServiceMethodsBuilder(serviceMethodSettings);
            if (servicemethodsettings != null) servicemethodsettings(serviceMethods);
            return this;
        }

        /// <summary>
        /// ClientExportMode - Gets or sets whether to print or export the pivot client with all pages or only
        /// current page.
        /// </summary>
        /// <param name="clientExportMode">The Export or Print mode of the Pivot Client, can be set through this property.</param>
        public PivotClientPropertiesBuilder ClientExportMode(ClientExportMode clientExportMode)
        {
            this.pivotClient.PivotClientModel.ClientExportMode = clientExportMode;
            return this;
        }

        /// <summary>
        /// EnableAdvancedFilter - Gets or sets a value indicating whether the advanced filter is enabled or disabled.
        /// </summary>
        /// <param name="enableAdvancedFilter">The advanced filter's enable and disable feature, can be configured through this property.</param>
        public PivotClientPropertiesBuilder EnableAdvancedFilter(bool enableAdvancedFilter)
        {
            this.pivotClient.PivotClientModel.EnableAdvancedFilter = enableAdvancedFilter;
            return this;
        }

        /// <summary>
        /// EnableDeferUpdate - Gets or sets a value indicating whether the defer update feature is enabled or disabled.
        /// </summary>
        /// <param name="enableDeferUpdate">The defer update's enable and disable feature, can be configured through this property.</param>
        public PivotClientPropertiesBuilder EnableDeferUpdate(bool enableDeferUpdate)
        {
            this.pivotClient.PivotClientModel.EnableDeferUpdate = enableDeferUpdate;
            return this;
        }

        /// <summary>
        /// EnablePivotTreeMap - Gets or sets a value indicating whether the pivot tree map is enabled or disabled in the Pivot Client design view.
        /// </summary>
        /// <param name="enablePivotTreeMap">The pivot tree map's enable and disable feature, 
        /// can be configured through this property.</param>
        public PivotClientPropertiesBuilder EnablePivotTreeMap(bool enablePivotTreeMap)
        {
            this.pivotClient.PivotClientModel.EnablePivotTreeMap = enablePivotTreeMap;
            return this;
        }

        /// <summary>
        /// EnableRTL - Gets or sets whether the control should be displayed in RTL.
        /// </summary>
        /// <param name="enableRTL">Pivot Client can be displayed in the RTL format, if it is set to true. 
        /// This can be configured through this property.</param>
        public PivotClientPropertiesBuilder EnableRTL(bool enableRTL)
        {
            this.pivotClient.PivotClientModel.EnableRTL = enableRTL;
            return this;
        }

        /// <summary>
        /// EnableSplitter - Gets or sets a value indicating whether the splitter option is enabled or disabled.
        /// </summary>
        /// <param name="enableSplitter">The splitter's enable and disable feature, can be configured through this property.</param>
        public PivotClientPropertiesBuilder EnableSplitter(bool enableSplitter)
        {
            this.pivotClient.PivotClientModel.EnableSplitter = enableSplitter;
            return this;
        }

        /// <summary>
        /// EnableToolBar - Gets or sets a value indicating whether the toolbar is enabled or disabled.
        /// </summary>
        /// <param name="enableToolBar">The toolbar's enable and disable feature, can be configured through this property.</param>
        public PivotClientPropertiesBuilder EnableToolBar(bool enableToolBar)
        {
            this.pivotClient.PivotClientModel.EnableToolBar = enableToolBar;
            return this;
        }

        /// <summary>
        /// EnablePaging - Gets or sets a value indicating whether the paging is enabled or disabled.
        /// </summary>
        /// <param name="enablePaging">The default paging can be enabled and disabled through this property.</param>
        public PivotClientPropertiesBuilder EnablePaging(bool enablePaging)
        {
            this.pivotClient.PivotClientModel.EnablePaging = enablePaging;
            return this;
        }

        /// <summary>
        /// EnableVirtualScrolling - Gets or sets the virtual scrolling based on the actual header and value size.
        /// </summary>
        /// <param name="enableVirtualScrolling">The virtual scrolling can be enabled and disabled through this property.</param>
        public PivotClientPropertiesBuilder EnableVirtualScrolling(bool enableVirtualScrolling)
        {
            this.pivotClient.PivotClientModel.EnableVirtualScrolling = enableVirtualScrolling;
            return this;
        }

        /// <summary>
        /// CustomObject - Gets or sets the custom object of the Viewer.
        /// </summary>
        /// <param name="customObject">Viewer can be stored as custom object.</param>
        public PivotClientPropertiesBuilder CustomObject(Dictionary<string, object> customObject)
        {
            // The dictionary is stored by reference, so later changes to it by the caller show up
            // in the model.
            this.pivotClient.PivotClientModel.CustomObject = customObject;
            return this;
        }

        /// <summary>
        /// IsResponsive - Gets or sets a value indicating whether the pivot client is responsive or not.
        /// </summary>
        /// <param name="isResponsive">If the viewer is responsive, then it is set to true or else, if it is not responsive, then it is set to false.</param>
        public PivotClientPropertiesBuilder IsResponsive(bool isResponsive)
        {
            this.pivotClient.PivotClientModel.IsResponsive = isResponsive;
            return this;
        }

        /// <summary>
        /// EnableMeasureGroups - Gets or sets a value indicating whether the measure groups are enabled or disabled.
        /// </summary>
        /// <param name="enableMeasureGroups">The measure groups' enable and disable feature, can be configured through this property.</param>
        public PivotClientPropertiesBuilder EnableMeasureGroups(bool enableMeasureGroups)
        {
            this.pivotClient.PivotClientModel.EnableMeasureGroups = enableMeasureGroups;
            return this;
        }

        /// <summary>
        /// EnableMemberEditorPaging - Gets or sets a value indicating whether the member editor paging is enabled or disabled.
        /// </summary>
        /// <param name="enableMemberEditorPaging">The member editor paging's enable and disable feature, can be configured through this property.</param>
        public PivotClientPropertiesBuilder EnableMemberEditorPaging(bool enableMemberEditorPaging)
        {
            this.pivotClient.PivotClientModel.EnableMemberEditorPaging = enableMemberEditorPaging;
            return this;
        }


        /// <summary>
        /// Gets or sets the ClientSideEvents of the pivot client.
        /// </summary>
        /// <param name="clientSideEvents">Client side events are configured through this property. It is called if any events are triggered and any business logic can be executed in this event.</param>
        public PivotClientPropertiesBuilder ClientSideEvents(Action<PivotClientClientSideEventsBuilder> clientSideEvents)
        {
            // No new settings object is created, so unlike the other section methods, repeated
            // calls add to the earlier event assignments.
            PivotClientClientSideEventsBuilder clientSideEventSettings = new PivotClientClientSideEventsBuilder(pivotClient.PivotClientModel);
            if (clientSideEvents != null) clientSideEvents(clientSideEventSettings);

            return this;
        }

        /// <summary>
        /// Renders the Pivot Client control.
        /// </summary>
        public void Render()
        {
            // Rendering and string conversion both go through the inner instance made in the
            // constructor.
            pivotClient.Render();
        }

        /// <summary>
        /// Converts the Pivot Client properties into a string.
        /// </summary>
        public string ToHtmlString()
        {
            return this.pivotClient.ToHtmlString();
        }
    }
    #endregion
}
