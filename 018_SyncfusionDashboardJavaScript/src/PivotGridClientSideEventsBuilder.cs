namespace Syncfusion.Dashboard.JavaScript
{
    /// <summary>
    /// PivotGridClientSideEventsBuilder is a class used to sets the client side events which are supported by the pivot grid control.
    /// </summary>
    public class PivotGridClientSideEventsBuilder
    {
        /// <summary>
        /// This is the model being configured. Every handler name is written straight onto it, with
        /// no intermediate object.
        /// </summary>
        private Models.PivotGridProperties pivotGridModel;

        /// <summary>
        /// Keeps a reference, so the handlers land on the caller's model.
        /// </summary>
        public PivotGridClientSideEventsBuilder(Models.PivotGridProperties pivotGridProp)
        {
            pivotGridModel = pivotGridProp;
        }

        /// <summary>
        /// Specifies the name of the JavaScript function to be called before service call in PivotGrid.  
        /// </summary>
        /// <param name="beforeServiceInvoke">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder BeforeServiceInvoke(string beforeServiceInvoke)
        {
            // Each value is the name of a JavaScript function, not script code. It is stored
            // without checks that the function exists.
            pivotGridModel.BeforeServiceInvoke = beforeServiceInvoke;
            return this;
        }

        /// <summary>
        /// Specifies the name of the JavaScript function to be called after service call in PivotGrid.  
        /// </summary>
        /// <param name="afterServiceInvoke">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder AfterServiceInvoke(string afterServiceInvoke)
        {
            pivotGridModel.AfterServiceInvoke = afterServiceInvoke;
            return this;
        }

        /// <summary>
        /// Specifies the name of the JavaScript function to be called before drilling success in PivotGrid. 
        /// </summary>
        /// <param name="drillSuccess">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder DrillSuccess(string drillSuccess)
        {
            pivotGridModel.DrillSuccess = drillSuccess;
            return this;
        }

        /// <summary>
        /// Specifies the name of the JavaScript function to be called on exporting the PivotGrid as excel document. 
        /// </summary>
        /// <param name="excelExport">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder ServerExcelExporting(string excelExport)
        {
            // Only the handler name is set here. The export itself is configured elsewhere.
            pivotGridModel.ServerExcelExporting = excelExport;
            return this;
        }

        /// <summary>
        /// Specifies the name of the JavaScript function to be called on exporting the PivotGrid as pdf document.
        /// </summary>
        /// <param name="pdfExport">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder ServerPDFExporting(string pdfExport)
        {
            pivotGridModel.ServerPDFExporting = pdfExport;
            return this;
        }

        /// <summary>
        /// Specifies the name of the JavaScript function to be called on exporting the PivotGrid as csv document.
        /// </summary>
        /// <param name="csvExport">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder ServerCSVExporting(string csvExport)
        {
            pivotGridModel.ServerCSVExporting = csvExport;
            return this;
        }

        /// <summary>
        /// Specifies the name of the JavaScript function to be called on exporting the PivotGrid as word document.
        /// </summary>
        /// <param name="wordExport">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder ServerWordExporting(string wordExport)
        {
            pivotGridModel.ServerWordExporting = wordExport;
            return this;
        }

        /// <summary>
        /// Specifies the name of the JavaScript function to be called after initializing PivotGrid. 
        /// </summary>
        /// <param name="load">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder Load(string load)
        {
            // Calling the same setter again overwrites the earlier name. Only one handler per
            // event is kept.
            pivotGridModel.Load = load;
            return this;
        }

        /// <summary>
        /// Specifies the name of the JavaScript function to be called on save report in PivotGrid.
        /// </summary>
        /// <param name="saveReport">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder SaveReport(string saveReport)
        {
            pivotGridModel.SaveReport = saveReport;
            return this;
        }

        /// <summary>
        /// Specifies the name of the JavaScript function to be called on load report in PivotGrid.
        /// </summary>
        /// <param name="loadReport">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder LoadReport(string loadReport)
        {
            pivotGridModel.LoadReport = loadReport;
            return this;
        }

        /// <summary>
        /// Specifies the name of the JavaScript function to be called on render complete of PivotGrid.
        /// </summary>
        /// <param name="renderComplete">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder RenderComplete(string renderComplete)
        {
            // Render success, render failure and render complete are separate properties and can
            // each name a different function.
            pivotGridModel.RenderComplete = renderComplete;
            return this;
        }

        /// <summary>
        /// Specifies the name of the JavaScript function to be called on render failure of PivotGrid. 
        /// </summary>
        /// <param name="renderFailure">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder RenderFailure(string renderFailure)
        {
            pivotGridModel.RenderFailure = renderFailure;
            return this;
        }

        /// <summary>
        /// Specifies the name of the JavaScript function to be called on render success of PivotGrid.
        /// </summary>
        /// <param name="renderSuccess">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder RenderSuccess(string renderSuccess)
        {
            pivotGridModel.RenderSuccess = renderSuccess;
            return this;
        }

        /// <summary>
        /// Specifies the name of a JavaScript function to trigger when context menu opened.
        /// </summary>
        /// <param name="cellContext">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder CellContext(string cellContext)
        {
            pivotGridModel.CellContext = cellContext;
            return this;
        }

        /// <summary>
        /// Specifies the name of a JavaScript function to trigger when cell selection.
        /// </summary>
        /// <param name="cellSelection">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder CellSelection(string cellSelection)
        {
            pivotGridModel.CellSelection = cellSelection;
            return this;
        }

        /// <summary>
        /// Specifies the name of a JavaScript function to trigger when value cell hyperlink clicked. 
        /// </summary>
        /// <param name="valueCellHyperlinkClick">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder ValueCellHyperlinkClick(string valueCellHyperlinkClick)
        {
            // Fires only if the matching hyperlink flag is enabled in HyperlinkSettings.
            pivotGridModel.ValueCellHyperlinkClick = valueCellHyperlinkClick;
            return this;
        }

        /// <summary>
        /// Specifies the name of a JavaScript function to trigger when row header hyperlink clicked.
        /// </summary>
        /// <param name="rowHeaderHyperlinkClick">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder RowHeaderHyperlinkClick(string rowHeaderHyperlinkClick)
        {
            pivotGridModel.RowHeaderHyperlinkClick = rowHeaderHyperlinkClick;
            return this;
        }

        /// <summary>
        /// Specifies the name of a JavaScript function to trigger when column header hyperlink clicked.
        /// </summary>
        /// <param name="columnHeaderHyperlinkClick">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder ColumnHeaderHyperlinkClick(string columnHeaderHyperlinkClick)
        {
            pivotGridModel.ColumnHeaderHyperlinkClick = columnHeaderHyperlinkClick;
            return this;
        }

        /// <summary>
        /// Specifies the name of a JavaScript function to trigger when summary cell hyperlink clicked.
        /// </summary>
        /// <param name="summaryCellHyperlinkClick">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder SummaryCellHyperlinkClick(string summaryCellHyperlinkClick)
        {
            // Paired with EnableSummaryCellHyperlink in HyperlinkSettings.
            pivotGridModel.SummaryCellHyperlinkClick = summaryCellHyperlinkClick;
            return this;
        }

        /// <summary>
        /// Specifies the name of a JavaScript function to trigger when apply field captions.
        /// </summary>
        /// <param name="applyFieldCaption">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder ApplyFieldCaption(string applyFieldCaption)
        {
            pivotGridModel.ApplyFieldCaption = applyFieldCaption;
            return this;
        }

        /// <summary>
        /// Specifies the name of a JavaScript function to trigger when adding records into pivot table and pivot engine populate.
        /// </summary>
        /// <param name="beforePivotEnginePopulate">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder BeforePivotEnginePopulate(string beforePivotEnginePopulate)
        {
            // Stored as a function name, like every other event in this builder.
            pivotGridModel.BeforePivotEnginePopulate = beforePivotEnginePopulate;
            return this;
        }

        /// <summary>
        /// Specifies the name of a JavaScript function to trigger when cell edit.
        /// </summary>
        /// <param name="cellEdit">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder CellEdit(string cellEdit)
        {
            pivotGridModel.CellEdit = cellEdit;
            return this;
        }

        /// <summary>
        /// Specifies the name of a JavaScript function to trigger when cell double click.
        /// </summary>
        /// <param name="cellDoubleClick">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder CellDoubleClick(string cellDoubleClick)
        {
            pivotGridModel.CellDoubleClick = cellDoubleClick;
            return this;
        }

        /// <summary>
        /// Specifies the name of a JavaScript function to trigger when drill through is performed.
        /// </summary>
        /// <param name="drillThrough">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder DrillThrough(string drillThrough)
        {
            pivotGridModel.DrillThrough = drillThrough;
            return this;
        }

        /// <summary>
        /// Specifies the name of a JavaScript function to trigger when before exporting.
        /// </summary>
        /// <param name="beforeExport">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder BeforeExport(string beforeExport)
        {
            pivotGridModel.BeforeExport = beforeExport;
            return this;
        }

        /// <summary>
        /// Specifies the name of a JavaScript function to trigger when the PivotGrid is destroyed.
        /// </summary>
        /// <param name="destroy">Specify the string value</param>
        /// <returns>PivotGridClientSideEventsBuilder</returns>
        public PivotGridClientSideEventsBuilder Destroy(string destroy)
        {
            // A null name is stored as is.
            pivotGridModel.Destroy = destroy;
            return this;
        }
    }
}
