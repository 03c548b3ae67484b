namespace Syncfusion.DashboardService.DashboardWidgets
{
    #region Namespaces
    using Syncfusion.Dashboard.Base.Report;
    using Syncfusion.Dashboard.Base.Serialization;    
    using Syncfusion.DashboardService.Model;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
    using System.Xml.Serialization;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl; 
    #endregion

    /// <summary>
    /// Class represents the Label Control.
    /// </summary>
    public class LabelWidget : IFactory
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LabelWidget" /> class
        /// that includes settings to configure the dashboard control.
        /// </summary>
        public LabelWidget()
        {
            VirtualScrollingSettings = new ControlVirtualScrollingSettings();
            VirtualScrollingSettings.CountPerPage = 100;
            VirtualScrollingSettings.Start = 1;
            VirtualScrollingSettings.End = 100;
        }

        /// <summary>
        ///  Gets or sets the dashboard item to model the dashboard control.
        /// </summary>
        /// <value> The Dashboard item. </value>
        public DashboardItem DashboardItem { get; set; }

        /// <summary>
        ///  Gets or sets the filter panel combo box data.
        /// </summary>
        /// <value> The filter panel combo box. </value>
        public FilterPanelComboBox FilterPanelComboBox { get; set; }

        /// <summary>
        ///  Gets or sets the filter panel check box data.
        /// </summary>
        /// <value> The filter panel check box. </value>
        public FilterPanelCheckBox FilterPanelCheckBox { get; set; }

        /// <summary>
        ///  Gets or sets the filter panel date picker data.
        /// </summary>
        /// <value> The filter panel date picker. </value>
        public FilterPanelDatePicker FilterPanelDatePicker { get; set; }

        /// <summary>
        ///  Gets or sets the filter panel slider data.
        /// </summary>
        /// <value> The filter panel slider. </value>
        public FilterPanelSlider FilterPanelSlider { get; set; }

        /// <summary>
        ///  Gets or sets the filter panel list box data.
        /// </summary>
        /// <value> The filter panel list box. </value>
        public FilterPanelListbox FilterPanelListBox { get; set; }

        /// <summary>
        ///  Gets or sets the virtual-scrolling settings that enables to
        ///  configure the virtual-scrolling functionalities in the dashboard
        ///  control.
        /// </summary>
        /// <value> The virtual scrolling settings. </value>
        public ControlVirtualScrollingSettings VirtualScrollingSettings { get; set; }

        /// <summary>
        ///  Gets or sets the control drill down settings that enables the user
        ///  to control the drill down settings at runtime.
        /// </summary>
        /// <value> The control drilldown settings. </value>
        public ControlDrilldownSettings ControlDrilldownSettings { get; set; }

        /// <summary>
        ///  Gets or sets the dashboard data processor that executes
        ///  queries on report data.
        /// </summary>
        /// <value> The dashboard data processor. </value>
        public DashboardDataProcessor DashboardDataProcessor { get; set; }

        /// <summary>
        ///  Gets or sets a value indicating whether this instance is load.
        /// </summary>
        /// <value><c>True</c> if this instance is load; otherwise, <c>false</c>.</value>
        public bool IsLoad { get; set; }

        /// <summary>
        ///  Gets or sets the allow filter settings that enables the user to control
        ///  filter settings at runtime.
        /// </summary>
        /// <value> The allow filter settings. </value>
        public AllowFilterSettings AllowFilterSettings { get; set; }

        /// <summary>
        ///  Gets the control properties.
        /// </summary>
        /// <returns> The control properties. </returns>
        public Dictionary<string, object> GetData()
        { 
            var dataItem = new Dictionary<string, object>();
            var labelitem = DashboardItem as LabelItem;
            var strData = new StringBuilder();
            UpdateOldReports(null, null);
            // Run texts are joined without separators, so a parameter token split across runs is
            // still found.
            foreach (Paragraph paragraph in labelitem.FormatText.RichTextParagraphs)
            {
                foreach (RichTextRun run in paragraph.Runs)
                {
                    strData.Append(run.Text);
                }
            }
            
            dataItem.Add(
            "Data",
            DashboardDataProcessor.Serializer.Serialize(
                new
            {
                    ID = labelitem.Name,
                    Row = labelitem.Row,
                    Column = labelitem.Column,
                    PageNumber = DashboardDataProcessor.GetPageNumber(labelitem.Row),
                    FormatText = labelitem.FormatText,
                    ParameterInfo = DashboardDataProcessor.GetLabelControlParamColumns(strData.ToString()),
                    Hightlight = GetLabelBackgroundValue(labelitem.HighlightedColor),
                    VerAlignment = GetVerticalAlignmentValue(labelitem.VerticalTextAlignment)
                }));
            return dataItem;
        }
    
        /// <summary>
        ///  Update dashboard item for old reports
        /// </summary>
        /// <param name="report">the dashboard report</param>
        /// <param name="dashboardItem"> the dashboard item</param>
        public void UpdateOldReports(RelationalReport report, object dashboardItem)
        {
        }

        /// <summary>
        /// Gets the filter panel data.
        /// </summary>
        /// <returns>returns dictionary object</returns>
        public Dictionary<string, object> GetFilterPanelData()
        {
            return null;
        }

        /// <summary>
        /// Gets the vertical alignment value.
        /// </summary>
        /// <param name="alignment">The alignment.</param>
        /// <returns>returns string</returns>
        private static string GetVerticalAlignmentValue(string alignment)
        {
            if (!string.IsNullOrEmpty(alignment))
            {
                if (alignment == "Center")
                {
                    return "middle";
                }
                else
                {
                    // Any value other than "Center" is lower-cased, so "Bottom" becomes "bottom".
                    // "Center" maps to lower-case "middle", and an empty or null value maps to
                    // "top".
                    return alignment.ToLowerInvariant();
                }
            }
            
            return "top";
        }

        /// <summary>
        /// Gets the label background value.
        /// </summary>
        /// <param name="backGround">The back ground.</param>
        /// <returns>returns string</returns>
        private static string GetLabelBackgroundValue(string backGround)
        {
            if (!string.IsNullOrEmpty(backGround))
            {
                // The first three characters are dropped, so "#FF1A2B3C" becomes "#1A2B3C". Input
                // shorter than three characters throws. Empty or null input gives an empty string.
                string hexValue = backGround.Remove(0, 3);
                return "#" + hexValue;
            }

            return string.Empty;
        }
    }
}
