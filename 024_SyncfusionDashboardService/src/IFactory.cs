namespace Syncfusion.DashboardService
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Syncfusion.Dashboard.Base.Serialization;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.ComboBox;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.DatePicker;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.ListBox;
    using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl;

    /// <summary>
    /// Defines the contact to be implemented by the factory types that are all responsible 
    /// for creating the Dashboard Designer objects.
    /// </summary>
    public interface IFactory
    {
        /// <summary>
        /// Gets or sets a value indicating the DashboardItem model.
        /// </summary>
        /// <value>The dashboard item.</value>
        DashboardItem DashboardItem { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the FilterPanelComboBox model.
        /// </summary>
        /// <value>The filter panel combo box.</value>
        FilterPanelComboBox FilterPanelComboBox { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the FilterPanelCheckBox model.
        /// </summary>
        /// <value>The filter panel CheckBox box.</value>
        FilterPanelCheckBox FilterPanelCheckBox { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the FilterPanelDatePicker model.
        /// </summary>
        /// <value>The filter panel date picker.</value>
        FilterPanelDatePicker FilterPanelDatePicker { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the FilterPanelSlider model.
        /// </summary>
        /// <value>The filter panel slider.</value>
        FilterPanelSlider FilterPanelSlider { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to refresh the data.
        /// </summary>
        /// <value><c>true</c> if [is load]; otherwise, <c>false</c>.</value>
        bool IsLoad { get; set; }

        /// <summary>
        ///  Gets or sets a value indicating the FilterPanelListBox model.
        /// </summary>
        /// <value>The filter panel list box.</value>
        FilterPanelListbox FilterPanelListBox { get; set; }

        /// <summary>
        /// Gets or sets the control virtual scrolling settings.
        /// </summary>
        ///<Value>The control virtual scrolling settings.</Value>
        Model.ControlVirtualScrollingSettings VirtualScrollingSettings { get; set; }

        /// <summary>
        /// Gets or sets the control drilldown settings.
        /// </summary>
        ///<Value>The control drilldown settings.</Value>
        Model.ControlDrilldownSettings ControlDrilldownSettings { get; set; }

        /// <summary>
        /// Gets or sets the dashboard data processor.
        /// </summary>
        /// <value>The dashboard data processor.</value>
        DashboardDataProcessor DashboardDataProcessor { get; set; }

        /// <summary>
        /// Gets or sets the allow filter settings.
        /// </summary>
        /// <value>The allow filter settings.</value>
        Model.AllowFilterSettings AllowFilterSettings { get; set; }

        /// <summary>
        /// Gets the data pertaining to the control.
        /// </summary>
        /// <returns>The control data.</returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate",
            Justification = "Reviewed")]
        Dictionary<string, object> GetData();

        /// <summary>
        /// Retrieve the result data pertaining to the control
        /// </summary>
        /// <returns>The result data.</returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate",
            Justification = "Reviewed")]
        Dictionary<string, object> GetFilterPanelData();
 
        // Update old reports to curent report format.

        /// <summary>
        /// Updates the old reports.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="dashboardItem">The dashboard item.</param>
        void UpdateOldReports(Dashboard.Base.Report.RelationalReport report,object dashboardItem);
    }
}
