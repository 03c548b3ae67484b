using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Media;
using DashboardApplication.DesignLayout;
using DashboardApplication.Modules.Controls;
using DashboardApplication.Serialization;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.Base.Serialization.Dashboard;

namespace DashboardApplication
{
    /// <summary>
    /// Members of the designer that its callers use.
    /// </summary>
    public partial class DashboardDesigner
    {
        /// <summary>
        /// Takes this designer out of the instance list of the shared dashboard service settings,
        /// where StartDashboardService registered it, so the service no longer counts it as a user.
        /// </summary>
        internal void ClearDesignerGuidEntry()
        {
            string dashboardServiceSettingPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + FileAndDirectoryConstants.SyncfusionDashboard + "App_" + this.MainWindow.InstanceGuid + "\\DashboardServiceSetting.xml";
            if (!File.Exists(dashboardServiceSettingPath))
            {
                return;
            }

            DashboardServicePreviewSettings dashboardServicePreviewSettings = DashboardServiceSerialization.Deserialize(dashboardServiceSettingPath);
            if (dashboardServicePreviewSettings.DashboardServiceInstances.Remove(designerGuid))
            {
                DashboardServiceSerialization.Serialize(dashboardServicePreviewSettings, dashboardServiceSettingPath);
            }
        }

        /// <summary>
        /// The items of a partly loaded designer's dashboard that its canvas does not show yet:
        /// those of its layout in the opened package whose row lies between prevCanvasRowCount and
        /// TempCanvasRowCount.
        /// </summary>
        internal DashboardLayout LoadDashboardItemsCollection(DashboardDesigner designer)
        {
            string dashboardId = designer.CurrentDashboardReport.Id.ToString().Replace('-', '_');
            DashboardLayout layout = this.MainWindow.serializableParameter != null ? this.MainWindow.serializableParameter.DashboardLayouts.FirstOrDefault(i => i.DashboardId == dashboardId) : null;
            DashboardLayout dashboardItems = new DashboardLayout { DashboardId = dashboardId };
            if (layout != null)
            {
                dashboardItems.Layout.AddRange(layout.Layout.Where(i => i.Row >= designer.prevCanvasRowCount && i.Row < designer.TempCanvasRowCount));
            }

            return dashboardItems;
        }

        /// <summary>
        /// Adds the given items to their dashboard's designer, beside the widgets it already shows.
        /// </summary>
        internal void LoadSameReport(DashboardLayout dashboardLayout)
        {
            DashboardDesigner designer = this.MainWindow.DashboardDesignerCollection.FirstOrDefault(i => i.CurrentDashboardReport.Id.ToString().Replace('-', '_') == dashboardLayout.DashboardId) ?? this.MainWindow.DashboardDesigner;
            designer.DeserializeLayout(dashboardLayout.Layout, this.MainWindow.serializableParameter, false, false, false, true);
        }

        /// <summary>
        /// Puts a saved widget on the canvas, built from the DashboardItem that the package stores
        /// for it. Labels (their formatted text, title, highlight and alignment) and images (path,
        /// URL pattern, stretch, link and data binding) and grids (their settings, column names,
        /// summary rows, alignments, conditional formats, links and selection) are built here, the
        /// other kinds by LoadSavedWidget; the caller has copied the drop position into the item
        /// already.
        /// </summary>
        public void LoadPropertiesOfWidget(LinkedReportContainer container, DashboardItem dashboardItem, DashboardItem droppedItem = null, CancellationToken token = default)
        {
            if (dashboardItem == null || token.IsCancellationRequested)
            {
                return;
            }

            TileInformation tileInformation = this.DesignCanvas.GetTileInformation(dashboardItem.Row, dashboardItem.Column);
            LabelItem labelItem = dashboardItem as LabelItem;
            if (labelItem != null)
            {
                DashboardLabel label = new DashboardLabel
                {
                    DisplayName = labelItem.DisplayName,
                    Version = labelItem.Version,
                    IsControlConfigured = labelItem.IsControlConfigured,
                    IgnoreMasterFilter = labelItem.IgnoreMasterFilter,
                    HighlightColor = labelItem.HighlightedColor,
                    VerticalTextAlignment = labelItem.VerticalTextAlignment,
                    IsTitle = labelItem.IsTitle,
                    Document = DeserializeLabel(labelItem.FormatText)
                };
                this.AddLabel(tileInformation, labelItem.Name, labelItem.Name, labelItem.DisplayName, labelItem.Id, labelItem.RowSpan, labelItem.ColumnSpan, label, labelItem.IsNotInCanvas);
                return;
            }

            ImageItem imageItem = dashboardItem as ImageItem;
            if (imageItem != null)
            {
                DashboardImage image = new DashboardImage
                {
                    Name = imageItem.Name,
                    Tag = string.IsNullOrEmpty(imageItem.ReportName) ? imageItem.Name : imageItem.ReportName,
                    Id = imageItem.Id,
                    DisplayName = imageItem.DisplayName,
                    Version = imageItem.Version,
                    // A packaged picture (Image\<file>) is read from the Resources folder of the package it was read from.
                    Path = imageItem.IsInPackage ? packageResourceFolder + "\\" + imageItem.ImagePath : imageItem.ImagePath,
                    IsURL = imageItem.IsURL,
                    URLPattern = imageItem.URLPattern,
                    BindDataIsChecked = imageItem.BindDataIsChecked,
                    IsControlConfigured = imageItem.IsControlConfigured,
                    IgnoreMasterFilter = imageItem.IgnoreMasterFilter,
                    IsLinked = imageItem.IsLinked
                };
                Stretch stretch;
                if (Enum.TryParse(imageItem.Stretch, out stretch))
                {
                    image.Stretch = stretch;
                }

                if (File.Exists(image.Path))
                {
                    image.Source = DashboardControls.PropertyWindow.ViewModel.ImagePropertiesViewModel.byteArrayToImage(File.ReadAllBytes(image.Path));
                }

                if (imageItem.DashboardLinks != null && image.DashboardLinks != null)
                {
                    image.DashboardLinks.ReportUrlPath = imageItem.DashboardLinks.ReportUrlPath;
                    image.DashboardLinks.ReportDisplayName = imageItem.DashboardLinks.ReportDisplayName;
                    image.DashboardLinks.IsReportLinked = imageItem.DashboardLinks.IsReportLinked;
                    image.DashboardLinks.HasErrors = imageItem.DashboardLinks.HasErrors;
                    image.DashboardLinks.LinkType = imageItem.DashboardLinks.LinkType;
                    image.DashboardLinks.ReportUniqueName = imageItem.DashboardLinks.ReportUniqueName;
                    image.DashboardLinks.PassingParameters.AddRange(imageItem.DashboardLinks.PassingParameters);
                }

                this.SetSavedReport(image, imageItem);
                this.AddDashboardImage(tileInformation, imageItem.Name, imageItem.Name, imageItem.DisplayName, imageItem.Id, imageItem.RowSpan, imageItem.ColumnSpan, imageItem.Label, image, null, ControlOrigin.Saved, imageItem.IsNotInCanvas);
                return;
            }

            GridItem gridItem = dashboardItem as GridItem;
            if (gridItem != null)
            {
                DashboardEjGrid grid = new DashboardEjGrid
                {
                    Name = gridItem.Name,
                    Tag = string.IsNullOrEmpty(gridItem.ReportName) ? gridItem.Name : gridItem.ReportName,
                    Id = gridItem.Id,
                    DisplayName = gridItem.DisplayName,
                    Version = gridItem.Version,
                    IsMasterFilter = gridItem.IsMasterFilter,
                    IgnoreMasterFilter = gridItem.IgnoreMasterFilter,
                    IsCrossDataSourceFilter = gridItem.IsCrossDataSourceFilter,
                    IsSharedWidget = gridItem.IsSharedWidget,
                    IsLinked = gridItem.IsLinked,
                    IsControlConfigured = gridItem.IsControlConfigured
                };
                GridItemSettings settings = gridItem.Properties;
                if (settings != null)
                {
                    grid.AllowFilter = settings.AllowFiltering;
                    grid.AllowSorting = settings.AllowSorting;
                    grid.ShowRowSummary = settings.ShowRowSummary;
                    grid.AllowPaging = settings.AllowPaging;
                    grid.FitToDataColumnWidth = settings.IsFitToWidth;
                    grid.AllowTextWrap = settings.AllowTextWrap;
                    grid.MultipleSelection = settings.AllowMultipleSelection;
                    grid.ControlHeight = settings.Height;
                    grid.ControlWidth = settings.Width;
                    grid.ShowHorizontalLine = settings.ShowHorizontalLine;
                    grid.ShowVerticalLine = settings.ShowVerticalLine;
                    grid.GridSortingMeasureName = settings.MeasureName;
                    BarChartSortType sortType;
                    if (Enum.TryParse(settings.SortType, out sortType))
                    {
                        grid.SortType = sortType;
                    }

                    grid.EnableTreeViewFilter = settings.EnableTreeViewFilter;
                    grid.FitToPage = settings.FitToPage;
                    if (settings.DisplayNames != null)
                    {
                        settings.DisplayNames.ForEach(grid.DisplayNames.Add);
                    }

                    if (settings.SummaryRows != null && settings.SummaryRows.Count > 0)
                    {
                        grid.SummaryRows = new List<SummaryRow>(settings.SummaryRows);
                    }

                    settings.ColumnAlignments.ForEach(grid.ColumnAlignments.Add);
                    if (settings.ConditionalFormatKeys.Count > 0 && grid.TemplateColumns == null)
                    {
                        grid.TemplateColumns = new Dictionary<string, ConditionalFormatSettings>();
                    }

                    for (int index = 0; index < settings.ConditionalFormatKeys.Count && settings.ConditionalFormatValues != null && index < settings.ConditionalFormatValues.Count; index++)
                    {
                        grid.TemplateColumns[settings.ConditionalFormatKeys[index]] = settings.ConditionalFormatValues[index];
                    }
                }

                if (gridItem.DashboardLinks != null && grid.DashboardLinks != null)
                {
                    grid.DashboardLinks.ReportUrlPath = gridItem.DashboardLinks.ReportUrlPath;
                    grid.DashboardLinks.ReportDisplayName = gridItem.DashboardLinks.ReportDisplayName;
                    grid.DashboardLinks.IsReportLinked = gridItem.DashboardLinks.IsReportLinked;
                    grid.DashboardLinks.GridUrlType = gridItem.DashboardLinks.GridUrlType;
                    grid.DashboardLinks.HasErrors = gridItem.DashboardLinks.HasErrors;
                    grid.DashboardLinks.LinkType = gridItem.DashboardLinks.LinkType;
                    grid.DashboardLinks.ReportUniqueName = gridItem.DashboardLinks.ReportUniqueName;
                    grid.DashboardLinks.PassingParameters.AddRange(gridItem.DashboardLinks.PassingParameters);
                    gridItem.DashboardLinks.ColumnUrlDetailsList.ForEach(grid.DashboardLinks.ColumnUrlDetailsList.Add);
                }

                if (gridItem.SelectedFilterValues != null && gridItem.SelectedFilterValues.Count > 0)
                {
                    // Dates were saved in the invariant layout; the grid shows them in the user's culture.
                    SetCurrentCultureDateFormatforStdDateFormat(gridItem.SelectedFilterValues);
                    grid.SelectedFilterInfo = new List<SelectedFilterValue>(gridItem.SelectedFilterValues);
                }

                this.SetSavedReport(grid, gridItem);
                this.AddEjGridControl(tileInformation, gridItem.Name, gridItem.Name, gridItem.DisplayName, gridItem.Id, gridItem.RowSpan, gridItem.ColumnSpan, gridItem.Label, grid, null, ControlOrigin.Saved, gridItem.IsNotInCanvas);
                return;
            }

            this.LoadSavedWidget(dashboardItem, tileInformation);
        }

        /// <summary>
        /// Gives a saved data widget its report, loaded from the package under its data source,
        /// and that source's engine.
        /// </summary>
        private void SetSavedReport(DashboardDataControl widget, DashboardItem dashboardItem)
        {
            RelationalEngine engine = null;
            DashboardReport sourceReports = null;
            if (!string.IsNullOrEmpty(dashboardItem.DataSource) && this.MainWindow.ViewModel.RelationalDataManagerList != null && this.MainWindow.ViewModel.RelationalDataManagerList.TryGetValue(dashboardItem.DataSource, out engine)
                && this.MainWindow.ViewModel.RelationalDashboardReportList != null && this.MainWindow.ViewModel.RelationalDashboardReportList.TryGetValue(dashboardItem.DataSource, out sourceReports))
            {
                RelationalReport report = sourceReports.Reports.FindReportByName(Convert.ToString(widget.Tag));
                if (report != null)
                {
                    widget.DataEngine = engine;
                    widget.CurrentDashboardReport = new DashboardReport();
                    widget.CurrentDashboardReport.Reports.Add(report);
                    widget.CurrentDashboardReport.SetActiveReport(report.ReportName);
                }
            }
        }

        /// <summary>
        /// Opens the connection wizard in edit mode for a saved data source whose connection
        /// failed, on the UI thread; leaving it without an update marks the edit as closed, as
        /// the on-demand connection's window does.
        /// </summary>
        private void GetChangeConnectionStringWindow(DataSource dataSourceItem)
        {
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                DataConnection.Views.DataDesignView dataDesignView = new DataConnection.Views.DataDesignView(this.MainWindow.ViewModel);
                this.DataSourceChangeConnectionStringWizard(dataSourceItem, dataDesignView);
                if (dataDesignView.ViewModel.DataSourceWizardViewModel.IsUpdate == false)
                {
                    _isClose = true;
                }
            }));
        }
    
        /// <summary>
        /// Sets what a field acts as in the widget it is placed in: a measure on the value boxes
        /// of a widget (and a measure column of a grid, whose one box holds both), a date or a
        /// dimension everywhere else, by its data type.
        /// </summary>
        internal static void SetActAsType(Syncfusion.Dashboard.Base.Data.SchemaInfo schemaInfo, Modules.SchemaDesigner.RelationalControlType controlType, AxisElementType axisType)
        {
            if (schemaInfo == null)
            {
                return;
            }

            bool isMeasure;
            if (controlType == Modules.SchemaDesigner.RelationalControlType.Grid && (axisType == AxisElementType.Columns || axisType == AxisElementType.Column || axisType == AxisElementType.Row || axisType == AxisElementType.Rows))
            {
                isMeasure = schemaInfo.ColumnType == Syncfusion.Dashboard.Base.Data.FieldType.Measure || schemaInfo.ColumnType == Syncfusion.Dashboard.Base.Data.FieldType.CalculatedMeasure || (schemaInfo.IsExpression && schemaInfo.IsAggregation);
            }
            else if (axisType == AxisElementType.Columns || axisType == AxisElementType.Rows)
            {
                // The first box holds the values of the widgets that title it so (a filter widget's
                // holds its display columns); the second a card's and a gauge's target value.
                isMeasure = axisType == AxisElementType.Columns ? ValueWidgets.Contains(controlType) : controlType == Modules.SchemaDesigner.RelationalControlType.Card || controlType == Modules.SchemaDesigner.RelationalControlType.Gauge;
            }
            else
            {
                isMeasure = MeasureBoxes.Contains(axisType);
            }

            schemaInfo.CustomColumnType = isMeasure ? Syncfusion.Dashboard.Base.Data.FieldType.Measure
                : schemaInfo.DataType == "DateTime" ? Syncfusion.Dashboard.Base.Data.FieldType.Date
                : Syncfusion.Dashboard.Base.Data.FieldType.Dimension;
        }

        /// <summary>
        /// Sets what a field of a custom widget acts as: the value type of the widget's data
        /// field (as its custom widget file declares it) whose box holds the field.
        /// </summary>
        internal static void SetActAsTypeForCustomWidget(Syncfusion.Dashboard.Base.Data.SchemaInfo schemaInfo, Modules.SchemaDesigner.RelationalControlType controlType, IDashboardDataItem dashboardDataItem, List<Syncfusion.Dashboard.Base.Data.SchemaInfo> customWidgetElements)
        {
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            DashboardDataControl customWidget = dashboardDataItem as DashboardDataControl;
            CustomWidgetElements box = customWidgetElements == null ? null : customWidgetElements.OfType<CustomWidgetElements>().FirstOrDefault(i => i.CustomElements.Contains(schemaInfo));
            if (schemaInfo == null || mainWindow == null || customWidget == null || box == null || !mainWindow.CustomWidgets.ContainsKey(customWidget.CustomWidgetKey))
            {
                return;
            }

            DataFields dataField = mainWindow.CustomWidgets[customWidget.CustomWidgetKey].DataFields.FirstOrDefault(i => i.DisplayName == box.ElementName);
            if (dataField != null)
            {
                schemaInfo.CustomColumnType = dataField.ValueType;
            }
        }

        /// <summary>The boxes of the widgets whose fields are summarized as measures.</summary>
        private static readonly HashSet<AxisElementType> MeasureBoxes = new HashSet<AxisElementType>
        {
            AxisElementType.Measure, AxisElementType.ValueElement, AxisElementType.Value, AxisElementType.Values,
            AxisElementType.PrimaryValues, AxisElementType.SecondaryValues, AxisElementType.RowValues, AxisElementType.ColumnValues,
            AxisElementType.Size, AxisElementType.LowValue, AxisElementType.HighValue, AxisElementType.FromValueElement,
            AxisElementType.DifferenceElement, AxisElementType.Target, AxisElementType.Calculation,
            AxisElementType.X, AxisElementType.Y, AxisElementType.FromRange, AxisElementType.ToRange,
            AxisElementType.Lowvaluerangeaxis, AxisElementType.Highvaluerangeaxis, AxisElementType.Additionalaxis,
            AxisElementType.SecondaryColumns, AxisElementType.BubbleColumns
        };

        /// <summary>The widgets whose first box (Columns) holds their values.</summary>
        private static readonly HashSet<Modules.SchemaDesigner.RelationalControlType> ValueWidgets = new HashSet<Modules.SchemaDesigner.RelationalControlType>
        {
            Modules.SchemaDesigner.RelationalControlType.Chart, Modules.SchemaDesigner.RelationalControlType.ProportionChart, Modules.SchemaDesigner.RelationalControlType.ComparisonChart,
            Modules.SchemaDesigner.RelationalControlType.BubbleMap, Modules.SchemaDesigner.RelationalControlType.ChoroplethMap, Modules.SchemaDesigner.RelationalControlType.Card,
            Modules.SchemaDesigner.RelationalControlType.Gauge, Modules.SchemaDesigner.RelationalControlType.PivotGrid, Modules.SchemaDesigner.RelationalControlType.RangeNavigator,
            Modules.SchemaDesigner.RelationalControlType.TreeMap
        };
    
        /// <summary>
        /// The web data connector view model of a saved web data source, filled from the
        /// connection parameters that its wizard saved (the inverse of what the wizard keeps of
        /// it), so that its connection can be edited again.
        /// </summary>
        private ViewModel.WebDataConnectorViewModel GetWebDataConnectorViewModel(Syncfusion.Dashboard.Base.Data.ConnectionParameters parameters)
        {
            var viewModel = new ViewModel.WebDataConnectorViewModel
            {
                Rest = parameters.Url,
                AuthenticationType = parameters.AuthenticationType,
                WebResourceType = parameters.WebResourcesTypes,
                UserName = parameters.UserName,
                Password = parameters.Password,
                AzureAccessKey = parameters.AzureAccessKey,
                ClientID = parameters.ClientID,
                ClientSecret = parameters.ClientSecret,
                TokenName = parameters.TokenName,
                OAuthRedirectURL = parameters.OAuthRedirectURL,
                IsExistingApp = parameters.IsRegisteredApp,
                IsChecked = parameters.IsChecked,
                IsAccessToken = parameters.IsAccessToken,
                GrantType = parameters.GrantType,
                AuthorizationUrl = parameters.AuthorizationUrl,
                AccessTokenUrl = parameters.AccessTokenUrl,
                OAuthUserName = parameters.OAuthUserName,
                OAuthPassword = parameters.OAuthPassword,
                RequestType = parameters.RequestType,
                IsParameterQuery = parameters.IsParameterQuery,
                RawValue = parameters.RawValue,
                AcceptType = parameters.AcceptType
            };
            ViewModel.WebDataConnectorViewModel.AccessToken = parameters.AccessToken;
            ViewModel.WebDataConnectorViewModel.RefreshToken = parameters.RefreshToken;
            ViewModel.WebDataConnectorViewModel.ScreenName = parameters.ScreenName;

            // The lists are copied item by item, so edits in the wizard reach the saved source
            // only when it is saved again.
            viewModel.Headers = new System.Collections.ObjectModel.ObservableCollection<Syncfusion.Dashboard.Base.Data.RestApi.NameValuePair>(parameters.Headers == null ? Enumerable.Empty<Syncfusion.Dashboard.Base.Data.RestApi.NameValuePair>() : parameters.Headers.Select(i => i.Clone()));
            viewModel.ParameterQueryList = new System.Collections.ObjectModel.ObservableCollection<Syncfusion.Dashboard.Base.Data.RestApi.NameValuePair>(parameters.ParametersQueryList == null ? Enumerable.Empty<Syncfusion.Dashboard.Base.Data.RestApi.NameValuePair>() : parameters.ParametersQueryList.Select(i => i.Clone()));
            return viewModel;
        }
    
        /// <summary>
        /// Joins the designer to the design panel and canvas of its dashboard: selections on the
        /// panel and drops on the canvas reach it. Removing first keeps one subscription when the
        /// panel already reports to it.
        /// </summary>
        private void WireEvents()
        {
            if (this.DesignPanel != null)
            {
                this.DesignPanel.SelectionChanged -= this.DesignPanel_SelectionChanged;
                this.DesignPanel.SelectionChanged += this.DesignPanel_SelectionChanged;
            }

            if (this.DesignCanvas != null)
            {
                this.DesignCanvas.Drop -= this.DesignCanvas_Drop;
                this.DesignCanvas.Drop += this.DesignCanvas_Drop;
            }
        }

        /// <summary>
        /// Takes the designer, as it is disposed, off the design panel and canvas of its dashboard
        /// and off the widgets container that the designers share, so that a closed dashboard
        /// reacts to none of them.
        /// </summary>
        private void UnwireEvents()
        {
            if (this.DesignPanel != null)
            {
                this.DesignPanel.SelectionChanged -= this.DesignPanel_SelectionChanged;
            }

            if (this.DesignCanvas != null)
            {
                this.DesignCanvas.Drop -= this.DesignCanvas_Drop;
            }

            if (this.WidgetContainerProperty != null)
            {
                this.WidgetContainerProperty.ContainerSelected -= this.widgetContainer_ContainerSelected;
                this.WidgetContainerProperty.ContainerSelectionChanged -= this.widgetContainer_ContainerSelectionChanged;
            }
        }
    
        /// <summary>
        /// Loads the tool bar of the design canvas for its selection, as the canvas widens it to
        /// several widgets: the data sources panel shows the data source of the widget selected
        /// last, as it does for a single selection, and the multiple selection tool bar is shown.
        /// </summary>
        internal void DesignCanvasToolBarLoad()
        {
            FrameworkElement selected = this.DesignCanvas == null ? null : this.DesignCanvas.SelectedControl;
            DashboardControlsContainer container = selected as DashboardControlsContainer;
            this.ShowSelectedControlToolBar(container != null ? container.SelectedControl : selected);
            this.ToolBarHolder.Content = new Views.ToolBars.MultipleSelectionToolBar();
        }
    }
}
