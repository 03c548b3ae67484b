namespace DashboardApplication.Modules.SchemaDesigner
{
  /// <summary>
  /// Defines the constants that specify the type of control.
  /// </summary>
  public enum RelationalControlType
  {
    /// <summary>
    /// Apply the control type to None.
    /// </summary>
    None,

    /// <summary>
    /// Apply the control type to Pivot grid.
    /// </summary>
    PivotGrid,

    /// <summary>
    /// Apply the control type to Linear Gauge.
    /// </summary>
    LinearGauge,

    /// <summary>
    /// Apply the control type to Heat Map.
    /// </summary>
    HeatMap,

    /// <summary>
    /// Apply the control type to Bullet Graph(target chart).
    /// </summary>
    BulletGraph,

    /// <summary>
    /// Apply the control type to Card view.
    /// </summary>
    Card,

    /// <summary>
    /// Apply the control type to Grid.
    /// </summary>
    Grid,

    /// <summary>
    /// Apply the control type to Slider.
    /// </summary>
    RangeSlider,

    /// <summary>
    /// Apply the control type to Chart.
    /// </summary>
    Chart,

    /// <summary>
    /// Apply the control type to Trend & Delta.
    /// </summary>
    ComparisonChart,

    /// <summary>
    /// Apply the control type to Proportion Chart.
    /// </summary>
    ProportionChart,

    /// <summary>
    /// Apply the control type to Range Gauge.
    /// </summary>
    Gauge,

    /// <summary>
    /// Apply the control type to Tree Map.
    /// </summary>
    TreeMap,

    /// <summary>
    /// Apply the control type to Bubble map.
    /// </summary>
    BubbleMap,

    /// <summary>
    /// Apply the control type to Shade map.
    /// </summary>
    ChoroplethMap,

    /// <summary>
    /// Apply the control type to ComboBox.
    /// </summary>
    FilterComboBox,

    /// <summary>
    /// Apply the control type to Range Navigator.
    /// </summary>
    RangeNavigator,

    /// <summary>
    /// Apply the control type to Tag Cloud.
    /// </summary>
    TagCloud,

    /// <summary>
    /// Apply the control type to DatePicker.
    /// </summary>
    DatePicker,

    /// <summary>
    /// Apply the control type to CheckBox.
    /// </summary>
    CheckBox,

    /// <summary>
    /// Apply the control type to ListBox.
    /// </summary>
    ListBox,

    /// <summary>
    /// Apply the control type to FilterArea
    /// </summary>
    FilterArea,

    /// <summary>
    /// Apply the control type to ComboChart
    /// </summary>
    ComboChart,

    /// <summary>
    /// Apply the control type to CustomWidget.
    /// </summary>
    CustomWidget,

    /// <summary>
    /// Apply the control type to Image.
    /// </summary>
    Image,
    DialGauge,
    DashboardGrid
  };
}
