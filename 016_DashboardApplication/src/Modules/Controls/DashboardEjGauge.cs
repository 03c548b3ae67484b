/*
 * Implements a dashboard gauge widget that turns a relational report's data table into one or more
 * circular gauges and renders them as an HTML page inside an embedded browser. When the data
 * engine's active columns change, DataEngineActiveColumnsChanged stores the new table and calls
 * ApplyExpression. ApplyExpression reads the actual, minimum, maximum and target fields into
 * GaugeValue entries, keyed by series value or by a single "SingleValue" key, and then calls
 * Refresh. The GaugeValue property runs each entry through SetComparisonValue, which computes the
 * axis range, variance, arrow and color, and emits markup and script that GenerateControlString
 * wraps with script and style references and writes to an HTML file. Console messages from the
 * page feed a clicked selection back into SelectedFilterInfo and a frame choice back into
 * FrameType, while most dependency properties mark the control dirty and refresh it on change.
 */
using CefSharp;
using DashboardApplication.CustomControls;
using DashboardApplication.DataConnection.ViewModel;
using DashboardApplication.DesignLayout;
using DashboardApplication.Localization;
using DashboardApplication.Model.Common;
using DashboardApplication.Modules.Controls.Themes;
using DashboardApplication.ViewModel;
using DashboardApplication.Views;
using DashboardApplication.Views.UserControls;
using Syncfusion.Dashboard.Base;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.Dashboard.JavaScript.DataVisualization.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DashboardApplication.Modules.Controls
{
    public class DashboardEjGauge : DashboardDataControl
    {
        #region Fields

        #region Internal Fields

        /// <summary>
        /// Caption or formatted text for the actual value. ApplyExpression fills it from field
        /// captions for every series row, and SetComparisonValue clears it and writes formatted
        /// numbers for each entry, so the text it holds depends on which of the two ran last.
        /// </summary>
        internal string ValueLabelText { get; set; }

        /// <summary>
        /// Formatted target text. SetComparisonValue clears it for every entry and fills it only
        /// when both an actual field and a target row field exist, or when a non-custom LabelFormat
        /// is applied.
        /// </summary>
        internal string GoalLabelText { get; set; }

        internal TextBlock StatusTextBlock { get; set; }


        internal System.Windows.Shapes.Path StatusPath { get; set; }

       
        #endregion


        #region Private Fields
        /// <summary>
        /// Indicator text built at the end of SetComparisonValue from the arrow, the formatted
        /// variance and the rounded percentage, then sent to the page as PercentageLabel.
        /// </summary>
        private string _percentString;
        
        /// <summary>
        /// Scaled height written by SetGaugeSize as ActualHeight times the vertical DPI factor
        /// divided by 100.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        private double _gaugeHeight;
        /// <summary>
        /// Scaled width written by SetGaugeSize as ActualWidth times the horizontal DPI factor
        /// divided by 100.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        private double _gaugeWidth;
        /// <summary>
        /// Backing field for IsRendered, whose setter raises a property change notification.
        /// </summary>
        private bool isRendered = false;
        /// <summary>
        /// Backing field for IgnoreAlert. ApplyExpression sets it to true when it shows the
        /// large-data alert and back to false on the next pass that skips the box, so the alert and
        /// the silent pass alternate.
        /// </summary>
        private bool _ignorealert = false;
        #endregion

        #region Public Fields

        /// <summary>
        /// Caption of the series field for which the large-data alert was answered with No. While
        /// it equals the first calculation's caption, ApplyExpression skips the alert for that
        /// field. It is cleared when the report loses its calculations or the filter dialog closes
        /// without creating a filter, so a later drop of the same field can prompt again.
        /// </summary>
        private string _columnWithHighData = string.Empty;

        /// <summary>
        /// Main window captured when the gauge is constructed and used to reach the designer and
        /// the view model's measure-condition helpers. The "as" cast leaves it null when the main
        /// window is of another type.
        /// </summary>
        private MainWindow _mainWindow = System.Windows.Application.Current.MainWindow as MainWindow;
       
        public string TitleTerm
        {
            get
            {
                return titleTerm;
            }
            set
            {
                titleTerm = value;
            }

        }
        /// <summary>
        /// Property to check whether the gauge is the default one or not
        /// </summary>
        public bool IsDefaultGauge { get; set; }

        #endregion

        #region private Fields

        private string titleTerm = string.Empty;

        /// <summary>
        /// This variable holds the gauge minimum range
        /// </summary>
        private double RangeStartValue { get; set; }

        /// <summary>
        /// True when the report has a column element whose axis is MinimumValue. ApplyExpression
        /// sets it and SetComparisonValue reads it to decide which range bound comes from data.
        /// </summary>
        private bool IsMinimumColumnBind { get; set; }
        /// <summary>
        /// True when the report has a column element whose axis is MaximumValue. It pairs with
        /// IsMinimumColumnBind when the bound range is resolved.
        /// </summary>
        private bool IsMaximumColumnBind { get; set; }

        /// <summary>
        /// This variable holds the gauge maximum range
        /// </summary>
        private double RangeEndValue { get; set; }

        /// <summary>
        /// Raises a property change notification for "IsRendered" on every assignment, even when
        /// the value is the same.
        /// </summary>
        public bool IsRendered
        {
            get { return isRendered; }
            set { isRendered = value; OnPropertyChanged("IsRendered"); }
        }

        #endregion
        #endregion
        #region Gauge Frame Type dependency propertey

        /// <summary>
        /// Backs SelectedFrameType, which is also its registered name. A non-null new value is
        /// pushed on the undo stack, marks the control dirty and triggers a refresh, because the
        /// page takes its frame from SelectedFrameType.CustomName. Clearing it to null changes the
        /// value without any of these steps.
        /// </summary>
        public static readonly DependencyProperty GaugeFrameTypesProperty = DependencyProperty.Register("SelectedFrameType", typeof(FrameType), typeof(DashboardEjGauge), new PropertyMetadata(null, (obj, args) =>
        {

            DashboardEjGauge gauge = obj as DashboardEjGauge;

            if (gauge != null)
            {
                if (args.NewValue != null)
                {
                    gauge.AddToUndoStack(gauge, "SelectedFrameType", args.OldValue, args.NewValue);

                    gauge.IsDirty = true;
                    gauge.Refresh();
                }
            }
        }));


        /// <summary>
        /// FrameType ItemSource
        /// </summary>
        public static readonly DependencyProperty FrameItemSourceProperty = DependencyProperty.Register("GaugeFrameTypes", typeof(ObservableCollection<FrameType>), typeof(DashboardEjGauge), new PropertyMetadata(null));


        /// <summary>
        /// IsColumnBinding DependencyProperty
        /// </summary>
        public static readonly DependencyProperty IsColumnBindingProperty = DependencyProperty.Register("IsColumnBinding", typeof(bool), typeof(DashboardEjGauge), new PropertyMetadata(false, (obj, args) =>
        {
            DashboardEjGauge gauge = obj as DashboardEjGauge;

            if (gauge != null)
            {
                // Any change of column binding, on or off, puts both range bounds back to
                // automatic. WPF raises a property callback only on a real change, so the
                // IsAutoMinimum and IsAutoMaximum handlers, with their undo entries and refreshes,
                // run only when a bound was custom before.
                gauge.IsAutoMinimum = true;
                gauge.IsAutoMaximum = true;
            }
        }));
        /// <summary>
        /// Gets or sets the gauge arrangement.
        /// </summary>
        public static readonly DependencyProperty GaugeArrangementProperty = DependencyProperty.Register("GaugeArrangement", typeof(GaugeDesign), typeof(DashboardEjGauge), new PropertyMetadata(GaugeDesign.AutoArrange, (obj, args) =>
        {
            DashboardEjGauge gauge = obj as DashboardEjGauge;

            if (gauge != null)
            {
                gauge.IsDirty = true;
                gauge.Refresh();
            }
        }));
        /// <summary>
        /// Gets or sets the arrangement count.
        /// </summary>
        public static readonly DependencyProperty ArrangementCountProperty = DependencyProperty.Register("ArrangementCount", typeof(int), typeof(DashboardEjGauge), new PropertyMetadata(3, (obj, args) =>
        {
            DashboardEjGauge gauge = obj as DashboardEjGauge;

            if (gauge != null)
            {
                gauge.IsDirty = true;
                gauge.Refresh();
            }
        }));
        /// <summary>
        /// DependencyProperty for FrameType
        /// </summary>
        public static readonly DependencyProperty GaugeFrameTypeProperty =
            DependencyProperty.Register("GaugeFrameType", typeof(GaugeFrameType), typeof(DashboardEjGauge),
                new PropertyMetadata(GaugeFrameType.ThreeQuaterCircle, (obj, args) =>
                {
                    DashboardEjGauge gauge = obj as DashboardEjGauge;

                    if (gauge != null)
                    {
                        // A change here only marks the control dirty and does not refresh. The
                        // rendered page reads its frame from SelectedFrameType.CustomName, and
                        // this value is read by SetGaugeFrameType and GetGaugeTypeFromJS.
                        gauge.IsDirty = true;
                    }
                }));

        /// <summary>
        /// Set the Selected Frame Type
        /// </summary>
        public FrameType SelectedFrameType
        {
            get { return (FrameType)GetValue(GaugeFrameTypesProperty); }
            set { SetValue(GaugeFrameTypesProperty, value); }
        }

        /// <summary>
        /// Gets or sets the gauge frame types.
        /// </summary>
        /// <value>
        /// The gauge frame types.
        /// </value>
        public ObservableCollection<FrameType> GaugeFrameTypes
        {
            get { return (ObservableCollection<FrameType>)GetValue(FrameItemSourceProperty); }
            set { SetValue(FrameItemSourceProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the gauge range is bound to columns.
        /// </summary>
        public bool IsColumnBinding
        {
            get { return (bool)GetValue(IsColumnBindingProperty); }
            set
            {
                SetValue(IsColumnBindingProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the gauge arrangement.
        /// </summary>
        public GaugeDesign GaugeArrangement
        {
            get { return (GaugeDesign)GetValue(GaugeArrangementProperty); }
            set
            {
                SetValue(GaugeArrangementProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the arrangement count.
        /// </summary>
        public int ArrangementCount
        {
            get { return (int)GetValue(ArrangementCountProperty); }
            set
            {
                SetValue(ArrangementCountProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the type of the gauge frame.
        /// </summary>
        /// <value>
        /// The type of the gauge frame.
        /// </value>
        public GaugeFrameType GaugeFrameType
        {
            get { return (GaugeFrameType)GetValue(GaugeFrameTypeProperty); }
            set
            {
                SetValue(GaugeFrameTypeProperty, value);
            }
        }
        #endregion

        #region Enable Value Direction Property

        /// <summary>
        /// Typed as Visibility rather than bool so it can drive element visibility directly.
        /// DataEngineActiveColumnsChanged makes it Visible only when both an actual-value column
        /// and a target row field exist, the case in which ValueDirection changes the color
        /// SetComparisonValue picks.
        /// </summary>
        public static readonly DependencyProperty IsEnableValueDirectionProperty =
            DependencyProperty.Register("IsEnableValueDirection", typeof(Visibility), typeof(DashboardEjGauge), new PropertyMetadata(Visibility.Visible));

        public Visibility IsEnableValueDirection
        {
            get { return (Visibility)GetValue(IsEnableValueDirectionProperty); }
            set { SetValue(IsEnableValueDirectionProperty, value); }
        }

        #endregion

        #region Range Color dependency property
        /// <summary>
        /// The default brush is converted from a color string once, when the property is
        /// registered. Every change is recorded for undo and marks the control dirty, but a refresh
        /// happens only when the old and new brushes print differently. A new brush instance with
        /// the same color therefore does not re-render the page.
        /// </summary>
        public static readonly DependencyProperty RangeColorProperty = DependencyProperty.Register("RangeColor", typeof(Brush), typeof(DashboardEjGauge), new PropertyMetadata(new BrushConverter().ConvertFromString("#77A7FB"), (obj, args) =>
        {
            DashboardEjGauge gauge = obj as DashboardEjGauge;
            if (gauge != null)
            {
                gauge.AddToUndoStack(gauge, "RangeColor", args.OldValue, args.NewValue);

                gauge.IsDirty = true;
                if (args.OldValue.ToString() != args.NewValue.ToString())
                {
                    gauge.Refresh();
                }
            }
        }));

        /// <summary>
        /// Range color for the gauge.
        /// </summary>
        /// <value>
        /// The color of the range.
        /// </value>
        public Brush RangeColor
        {
            get { return (Brush)GetValue(RangeColorProperty); }
            set { SetValue(RangeColorProperty, value); }
        }
        #endregion


        #region Linking-Association Properties
        public static readonly DependencyProperty LinkedReportProperty =
          DependencyProperty.Register("LinkedReport", typeof(string), typeof(DashboardEjGauge), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty IsReportLinkedProperty =
            DependencyProperty.Register("IsReportLinked", typeof(bool), typeof(DashboardEjGauge), new PropertyMetadata(true));

        /// <summary>
        /// When the gauge loses its series field it also stops acting as a master filter. A
        /// selection from the page is turned into a filter only when the report has exactly one
        /// calculation, as OnConsoleMessageChanged shows, so master filtering has nothing to filter
        /// on without one.
        /// </summary>
        public static readonly DependencyProperty HasSeriesFieldProperty =
          DependencyProperty.Register("HasSeriesField", typeof(bool), typeof(DashboardEjGauge), new PropertyMetadata(false, (obj, args) =>
          {
              var gauge = obj as DashboardEjGauge;

              if (gauge != null)
              {

                  if (args.NewValue != null)
                  {
                      if (!((bool)args.NewValue))
                      {
                          if (gauge.IsMasterFilter)
                              gauge.IsMasterFilter = false;
                      }
                  }
              }
          }));
        /// <summary>
        /// Set by DataEngineActiveColumnsChanged to true whenever the report has at least one row
        /// element, which ApplyExpression treats as the target field.
        /// </summary>
        public static readonly DependencyProperty HasGoalValueProperty =
         DependencyProperty.Register("HasGoalValue", typeof(bool), typeof(DashboardEjGauge), new PropertyMetadata(false));

        public string LinkedReport
        {
            get { return (string)GetValue(LinkedReportProperty); }
            set { SetValue(LinkedReportProperty, value); }
        }
        public bool IsReportLinked
        {
            get { return (bool)GetValue(IsReportLinkedProperty); }
            set { SetValue(IsReportLinkedProperty, value); }
        }
        public bool HasSeriesField
        {
            get { return (bool)GetValue(HasSeriesFieldProperty); }
            set { SetValue(HasSeriesFieldProperty, value); }
        }
        public bool HasGoalValue
        {
            get { return (bool)GetValue(HasGoalValueProperty); }
            set { SetValue(HasGoalValueProperty, value); }
        }
        #endregion

        #region Show Label

        /// <summary>
        /// A change refreshes the page but does not mark the control dirty or record an undo entry,
        /// unlike most display properties here.
        /// </summary>
        public static readonly DependencyProperty ShowLabelProperty = DependencyProperty.Register("ShowLabel", typeof(bool), typeof(DashboardEjGauge), new PropertyMetadata(true, (obj, args) =>
        {
            DashboardEjGauge gauge = obj as DashboardEjGauge;
            if (gauge != null)
            {
                gauge.Refresh();
            }
        }));
        /// <summary>
        /// Gets or sets a value indicating whether [show label].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show label]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowLabel
        {
            get { return (bool)GetValue(ShowLabelProperty); }
            set { SetValue(ShowLabelProperty, value); }
        }
        #endregion

        #region Show Custom Label Property

        /// <summary>
        /// Only the placeholder gauge built in the GaugeValue property reads this flag, where it
        /// decides whether CustomLabelText appears as the sample text.
        /// </summary>
        public static readonly DependencyProperty ShowCustomLabelProperty = DependencyProperty.Register("ShowCustomLabel", typeof(bool), typeof(DashboardEjGauge), new PropertyMetadata(false, (obj, arg) =>
            {
                DashboardEjGauge gauge = obj as DashboardEjGauge;
                if (gauge != null)
                {
                    gauge.IsDirty = true;
                    gauge.Refresh();
                }
            }));
        /// <summary>
        /// Gets or sets a value indicating whether show custom lable or not.
        /// </summary>
        /// <value>
        /// The show custom label visibility.
        /// </value>
        public bool ShowCustomLabel
        {
            get { return (bool)GetValue(ShowCustomLabelProperty); }
            set { SetValue(ShowCustomLabelProperty, value); }
        }

        #endregion

        #region Custom Auto Minimum
        public static readonly DependencyProperty IsAutoMinimumProperty = DependencyProperty.Register("IsAutoMinimum", typeof(bool), typeof(DashboardEjGauge), new PropertyMetadata(true, (obj, args) =>
        {
            DashboardEjGauge gauge = obj as DashboardEjGauge;
            if (gauge != null)
            {
                gauge.AddToUndoStack(gauge, "IsAutoMinimum", args.OldValue, args.NewValue);

                gauge.IsDirty = true;
                gauge.Refresh();
                // AdjustCustomRangeValues runs after the refresh and copies the computed range
                // into CustomMinimum and CustomMaximum. Those assignments raise their own
                // callbacks, which call AdjustCustomRangeValues again, and the chain stops once an
                // assignment leaves a value unchanged.
                gauge.AdjustCustomRangeValues();
            }
        }));
        /// <summary>
        /// Gets or sets a value indicating whether this instance is auto minimum.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is auto minimum; otherwise, <c>false</c>.
        /// </value>
        public bool IsAutoMinimum
        {
            get { return (bool)GetValue(IsAutoMinimumProperty); }
            set { SetValue(IsAutoMinimumProperty, value); }
        }
        #endregion

        #region Custom Auto Maximum

        public static readonly DependencyProperty IsAutoMaximumProperty = DependencyProperty.Register("IsAutoMaximum", typeof(bool), typeof(DashboardEjGauge), new PropertyMetadata(true, (obj, args) =>
        {
            DashboardEjGauge gauge = obj as DashboardEjGauge;
            if (gauge != null)
            {
                // Same sequence as IsAutoMinimum: an undo entry, a dirty flag, a refresh, then the
                // custom bounds are brought in line with the new mode.
                gauge.AddToUndoStack(gauge, "IsAutoMaximum", args.OldValue, args.NewValue);

                gauge.IsDirty = true;
                gauge.Refresh();
                gauge.AdjustCustomRangeValues();
            }
        }));
        /// <summary>
        /// Gets or sets a value indicating whether this instance is auto maximum.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is auto maximum; otherwise, <c>false</c>.
        /// </value>
        public bool IsAutoMaximum
        {
            get { return (bool)GetValue(IsAutoMaximumProperty); }
            set { SetValue(IsAutoMaximumProperty, value); }
        }
        #endregion

        #region CustomMinimum
        /// <summary>
        /// Custom lower bound, 0 by default and restored to 0 by ResetProperties. It is used only
        /// when IsAutoMinimum is false, and SetComparisonValue scales it to the display unit before
        /// use.
        /// </summary>
        public static readonly DependencyProperty CustomMinimumProperty =
            DependencyProperty.Register("CustomMinimum", typeof(double), typeof(DashboardEjGauge),
            new PropertyMetadata(0d, (obj, args) =>
            {
                DashboardEjGauge gauge = obj as DashboardEjGauge;
                if (gauge != null)
                {
                    gauge.AddToUndoStack(gauge, "CustomMinimum", args.OldValue, args.NewValue);

                    gauge.IsDirty = true;
                    gauge.Refresh();
                    gauge.AdjustCustomRangeValues();
                }
            }));

        /// <summary>
        /// Gets or sets the custom minimum.
        /// </summary>
        /// <value>
        /// The custom minimum.
        /// </value>
        public double CustomMinimum
        {
            get { return (double)GetValue(CustomMinimumProperty); }
            set { SetValue(CustomMinimumProperty, value); }
        }

        #endregion

        #region CustomMaximum
        /// <summary>
        /// Custom upper bound, 100 by default and restored to 100 by ResetProperties.
        /// AdjustCustomRangeValues keeps it at least one unit above the lower bound in every mode
        /// that has a custom maximum.
        /// </summary>
        public static readonly DependencyProperty CustomMaximumProperty =
            DependencyProperty.Register("CustomMaximum", typeof(double), typeof(DashboardEjGauge),
            new PropertyMetadata(100d, (obj, args) =>
            {
                DashboardEjGauge gauge = obj as DashboardEjGauge;

                if (gauge != null)
                {
                    gauge.AddToUndoStack(gauge, "CustomMaximum", args.OldValue, args.NewValue);

                    gauge.IsDirty = true;
                    gauge.Refresh();
                    gauge.AdjustCustomRangeValues();
                }
            }));

        /// <summary>
        /// Gets or sets the custom maximum.
        /// </summary>
        /// <value>
        /// The custom maximum.
        /// </value>
        public double CustomMaximum
        {
            get { return (double)GetValue(CustomMaximumProperty); }
            set { SetValue(CustomMaximumProperty, value); }
        }
        #endregion

        #region Setup value
        /// <summary> 
        /// DependencyProperty for SetupValue
        /// </summary>
        public static readonly DependencyProperty SetupValueProperty =
            DependencyProperty.Register("SetupValue", typeof(double), typeof(DashboardEjGauge),
            new PropertyMetadata(100.0));

        /// <summary>
        /// Gets or sets value of setup angle indicator.
        /// </summary>
        /// <category>Behavior</category>
        public double SetupValue
        {
            get { return (double)GetValue(SetupValueProperty); }
            set { SetValue(SetupValueProperty, value); }
        }
        #endregion

        #region Setdown value
        /// <summary>
        /// DependencyProperty for SetDownValue
        /// </summary>
        /// <value>The set down value.</value>
        public static readonly DependencyProperty SetDownValueProperty = DependencyProperty.Register("SetDownValue", typeof(double), typeof(DashboardEjGauge), new PropertyMetadata(0.0));

        /// <summary>
        /// Gets or sets value of setdown angle indicator.
        /// </summary>
        /// <category>Behavior</category>
        public double SetDownValue
        {
            get { return (double)GetValue(SetDownValueProperty); }
            set { SetValue(SetDownValueProperty, value); }
        }
        #endregion

        #region SelectedFilterInfo Property

        /// <summary>
        /// Selection made on the page while the gauge is a master filter. OnConsoleMessageChanged
        /// sets it, ClearFilter sets it to null, Clone passes it on, and the GaugeValue property
        /// serializes it into the CalculateGaugeSize call so a re-rendered page can show the
        /// selection again.
        /// </summary>
        public static readonly DependencyProperty SelectedFilterInfoProperty = DependencyProperty.Register("SelectedFilterInfo", typeof(List<SelectedFilterValue>), typeof(DashboardEjGauge), new PropertyMetadata());

        /// <summary>
        /// Gets or sets the information about master filter
        /// </summary>
        internal List<SelectedFilterValue> SelectedFilterInfo
        {
            get { return (List<SelectedFilterValue>)GetValue(SelectedFilterInfoProperty); }
            set { SetValue(SelectedFilterInfoProperty, value); }
        }


        #endregion

        #region Gauge Dependency


        /// <summary>
        /// DependencyProperty for DangerRangeStroke
        /// </summary>
        public static readonly DependencyProperty DangerRangeStrokeProperty =
            DependencyProperty.Register("DangerRangeStroke", typeof(Color), typeof(DashboardEjGauge),
            new PropertyMetadata((Color)ColorConverter.ConvertFromString("#FFDE133F"),
                (obj, args) =>
                {
                    // The danger, safe and neutral stroke colors share this handler shape: any
                    // change marks the control dirty and refreshes, with no undo entry.
                    DashboardEjGauge gauge = obj as DashboardEjGauge;

                    if (gauge != null)
                    {
                        gauge.IsDirty = true;

                        gauge.Refresh();
                    }
                }));

        /// <summary>
        /// DependencyProperty for SafeRangeStroke
        /// </summary>
        public static readonly DependencyProperty SafeRangeStrokeProperty =
            DependencyProperty.Register("SafeRangeStroke", typeof(Color), typeof(DashboardEjGauge),
            new PropertyMetadata((Color)ColorConverter.ConvertFromString("#FF61A301"),
                (obj, args) =>
                {
                    DashboardEjGauge gauge = obj as DashboardEjGauge;

                    if (gauge != null)
                    {
                        gauge.IsDirty = true;

                        gauge.Refresh();
                    }
                }));

        /// <summary>
        /// DependencyProperty for NeutralRangeStroke
        /// </summary>
        public static readonly DependencyProperty NeutralRangeStrokeProperty =
            DependencyProperty.Register("NeutralRangeStroke", typeof(Color), typeof(DashboardEjGauge),
            new PropertyMetadata((Color)ColorConverter.ConvertFromString("#FFEFCA2E"),
                (obj, args) =>
                {
                    DashboardEjGauge gauge = obj as DashboardEjGauge;

                    if (gauge != null)
                    {
                        gauge.IsDirty = true;

                        gauge.Refresh();
                    }
                }));

        /// <summary>
        /// DependencyProperty for FrameType
        /// </summary>
        public static readonly DependencyProperty FrameTypeProperty =
            DependencyProperty.Register("FrameType", typeof(GaugeFrameType), typeof(DashboardEjGauge),
                new UIPropertyMetadata(GaugeFrameType.ThreeQuaterCircle, (obj, args) =>
                                                                      {
                                                                      }));
        /// <summary>
        /// DependencyProperty for ValueDirection
        /// </summary>
        public static readonly DependencyProperty ValueDirectionProperty =
            DependencyProperty.Register("ValueDirection", typeof(ValueDirection), typeof(DashboardEjGauge),
            new PropertyMetadata(ValueDirection.HigherValuesAreBetter, (obj, args) =>
            {
                // SetComparisonValue reads this direction to decide whether actual above target
                // gets the favorable color. The arrow always follows the sign of actual minus
                // target, whatever the direction.
                DashboardEjGauge gauge = obj as DashboardEjGauge;

                if (gauge != null)
                {
                    gauge.IsDirty = true;
                    gauge.Refresh();
                }
            }));

        /// <summary>
        /// Gets or sets the ValueDirection in which the gauge should be represented.
        /// </summary>
        /// <category>Appearance</category>
        internal ValueDirection ValueDirection
        {
            get { return (ValueDirection)GetValue(ValueDirectionProperty); }
            set { SetValue(ValueDirectionProperty, value); }
        }

        /// <summary>
        /// DependencyProperty for LabelPosition
        /// </summary>
        public static readonly DependencyProperty LabelPositionProperty =
        DependencyProperty.Register("LabelPosition", typeof(GaugeLabelPosition), typeof(DashboardEjGauge),
            new PropertyMetadata(GaugeLabelPosition.Right, (obj, args) =>
            {
                DashboardEjGauge gauge = obj as DashboardEjGauge;

                if (gauge != null)
                {
                    // Only marks the control dirty and does not refresh, so a new label position
                    // shows on the next render triggered by something else.
                    gauge.IsDirty = true;
                }
            }));


        /// <summary>
        /// Gets or sets the Label position.
        /// </summary>
        /// <category>Appearance</category>
        internal GaugeLabelPosition LabelPosition
        {
            get { return (GaugeLabelPosition)GetValue(LabelPositionProperty); }
            set { SetValue(LabelPositionProperty, value); }
        }

        /// <summary>
        /// Any value other than Custom is a one-shot request. SetComparisonValue writes the
        /// matching format into the field's settings and then sets LabelFormat back to Custom, and
        /// that reset passes through this callback, adding a second undo entry and another refresh.
        /// </summary>
        public static readonly DependencyProperty LabelFormatProperty = DependencyProperty.Register("LabelFormat", typeof(GaugeLabelFormat), typeof(DashboardEjGauge), new PropertyMetadata(GaugeLabelFormat.Custom, (obj, args) =>
        {
            DashboardEjGauge gauge = obj as DashboardEjGauge;
            if (gauge != null)
            {
                gauge.AddToUndoStack(gauge, "LabelFormat", args.OldValue, args.NewValue);

                gauge.IsDirty = true;
                gauge.Refresh();
            }
        }));
        /// <summary>
        /// Gets or sets the level of precision to display with the numeric value within the element.
        /// </summary>
        /// <category>Appearance</category>
        [Obsolete("use schema format properties")]
        public GaugeLabelFormat LabelFormat
        {
            get { return (GaugeLabelFormat)GetValue(LabelFormatProperty); }
            set { SetValue(LabelFormatProperty, value); }
        }

        /// <summary>
        /// DependencyProperty for CurrencyFormat
        /// </summary>
        public static readonly DependencyProperty CurrencyFormatProperty =
            DependencyProperty.Register("CurrencyFormat", typeof(CultureInfo), typeof(DashboardEjGauge),
            new PropertyMetadata(CultureInfo.CurrentCulture, (obj, args) =>
            {
                DashboardEjGauge gauge = obj as DashboardEjGauge;

                if (gauge != null)
                {
                    gauge.IsDirty = true;
                    gauge.Refresh();
                }
            }));

        /// <summary>
        /// Gets or sets the culture info for the currency to be displayed in the numeric value.
        /// </summary>
        /// <category>Appearance</category>
        [Obsolete("use schema format properties")]
        public CultureInfo CurrencyFormat
        {
            get { return (CultureInfo)GetValue(CurrencyFormatProperty); }
            set { SetValue(CurrencyFormatProperty, value); }
        }

        /// <summary>
        /// Custom label text
        /// </summary>
        public static readonly DependencyProperty CustomLabelTextProperty = DependencyProperty.Register("CustomLabelText", typeof(string), typeof(DashboardEjGauge), new PropertyMetadata(string.Empty, (obj, args) =>
        {
            // The text serves as the suffix of the format that SetComparisonValue applies for a
            // non-custom LabelFormat, and as the sample text of the placeholder gauge when
            // ShowCustomLabel is on.
            DashboardEjGauge gauge = obj as DashboardEjGauge;
            if (gauge != null)
            {
                gauge.AddToUndoStack(gauge, "CustomLabelText", args.OldValue, args.NewValue);

                gauge.IsDirty = true;
                gauge.Refresh();
            }
        }));

        /// <summary>
        /// Gets or sets the custom label text.
        /// </summary>
        /// <category>Appearance</category>
        [Obsolete("use schema format properties")]
        public string CustomLabelText
        {
            get { return (string)GetValue(CustomLabelTextProperty); }
            set { SetValue(CustomLabelTextProperty, value); }
        }
        /// <summary>
        /// Custom label visibility
        /// </summary>
        public static readonly DependencyProperty CustomHeaderVisibilityProperty = DependencyProperty.Register("CustomHeaderVisibility", typeof(bool), typeof(DashboardEjGauge), new PropertyMetadata(false, (obj, Args) =>
                                                                                {
                                                                                    // Header visibility and header text both mark the
                                                                                    // control dirty and refresh on change, with no undo
                                                                                    // entry.
                                                                                    DashboardEjGauge gauge = obj as DashboardEjGauge;
                                                                                    if (gauge != null)
                                                                                    {
                                                                                        gauge.IsDirty = true;
                                                                                        gauge.Refresh();
                                                                                    }
                                                                                }));


        /// <summary>
        /// Gets or sets the custom header visibility.
        /// </summary>
        /// <category>Appearance</category>
        public bool CustomHeaderVisibility
        {
            get { return (bool)GetValue(CustomHeaderVisibilityProperty); }
            set { SetValue(CustomHeaderVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the custom header text.
        /// </summary>
        /// <category>Appearance</category>
        public string CustomHeaderText
        {
            get { return (string)GetValue(CustomHeaderTextProperty); }
            set { SetValue(CustomHeaderTextProperty, value); }
        }

        /// <summary>
        /// Custom header text
        /// </summary>
        public static readonly DependencyProperty CustomHeaderTextProperty = DependencyProperty.Register("CustomHeaderText", typeof(string), typeof(DashboardEjGauge), new PropertyMetadata(string.Empty, (obj, args) =>
                                                                                         {
                                                                                             DashboardEjGauge gauge = obj as DashboardEjGauge;
                                                                                             if (gauge != null)
                                                                                             {
                                                                                                 gauge.IsDirty = true;
                                                                                                 gauge.Refresh();
                                                                                             }
                                                                                         }));

        /// <summary>
        /// RangeStops Dependency Property.
        /// </summary>
        public static readonly DependencyProperty RangeStopsProperty =
            DependencyProperty.Register("RangeStops", typeof(RangeStopsSettings), typeof(DashboardEjGauge),
            new PropertyMetadata(new PropertyChangedCallback((obj, args) =>
            {
                DashboardEjGauge gauge = obj as DashboardEjGauge;

                if (gauge != null)
                {
                    gauge.IsDirty = true;
                    // The refresh runs only when a WebBrowser exists. An assignment made while
                    // none exists, such as in a constructor, only marks the control dirty.
                    if (gauge.WebBrowser != null)
                    {
                        gauge.Refresh();
                    }
                }
            })));

        /// <summary>
        /// Gets or sets the range stops.
        /// </summary>
        /// <value>The range stops.</value>
        public RangeStopsSettings RangeStops
        {
            get { return (RangeStopsSettings)GetValue(RangeStopsProperty); }
            set { SetValue(RangeStopsProperty, value); }
        }


        /// <summary>
        /// PercentageRangeStops Dependency Property.
        /// </summary>
        public static readonly DependencyProperty PercentageRangeStopsProperty =
            DependencyProperty.Register("PercentageRangeStops", typeof(RangeStopsSettings), typeof(DashboardEjGauge),
            new PropertyMetadata(new PropertyChangedCallback((obj, args) =>
            {
                DashboardEjGauge gauge = obj as DashboardEjGauge;

                if (gauge != null)
                {
                    gauge.IsDirty = true;
                    // Same browser guard as RangeStops, so setting these stops before a browser
                    // exists only marks the control dirty.
                    if (gauge.WebBrowser != null)
                    {
                        gauge.Refresh();
                    }
                }
            })));

        /// <summary>
        /// Gets or sets the percentage range stops.
        /// </summary>
        /// <value>The percentage range stops.</value>
        public RangeStopsSettings PercentageRangeStops
        {
            get { return (RangeStopsSettings)GetValue(PercentageRangeStopsProperty); }
            set { SetValue(PercentageRangeStopsProperty, value); }
        }

        /// <summary>
        /// IsCrossDataSourceFilter Dependency Property.
        /// </summary>
        public static readonly DependencyProperty IsCrossDataSourceFilterProperty =
            DependencyProperty.Register("IsCrossDataSourceFilter", typeof(bool), typeof(DashboardEjGauge),
            new PropertyMetadata(true, (obj, args) =>
                                       {
                                           var gauge = obj as DashboardEjGauge;
                                           // Marks the control dirty only when a data engine is
                                           // attached. It never refreshes, so the change applies
                                           // on the next data pass.
                                           if (gauge != null && gauge.DataEngine != null)
                                           {
                                               gauge.IsDirty = true;
                                           }
                                       }));

        /// <summary>
        /// Gets or sets a value indicating whether [Is cross data source filter].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [Is cross data source filter]; otherwise, <c>false</c>.
        /// </value>
        public bool IsCrossDataSourceFilter
        {
            get { return (bool)GetValue(IsCrossDataSourceFilterProperty); }
            set { SetValue(IsCrossDataSourceFilterProperty, value); }
        }
        #endregion

        #region Internal Fields        
        /// <summary>
        /// Gets or sets the source data table.
        /// </summary>
        internal DataTable ItemSource { get; set; }

        #endregion
        #region Multiple Gauge DP
        /// <summary>
        /// Gets or sets the multiple gauge design.
        /// </summary>
        public static readonly DependencyProperty MultipleGaugeDesignProperty = DependencyProperty.Register("MultipleGaugeDesign", typeof(GaugeDesign), typeof(DashboardEjGauge), new PropertyMetadata(GaugeDesign.AutoArrange, (obj, args) =>
        {
        }));
        /// <summary>
        /// Gets or sets the multiple gauge design count.
        /// </summary>
        public static readonly DependencyProperty MultipleGaugeDesignCountProperty = DependencyProperty.Register("MultipleGaugeDesignCount", typeof(int), typeof(DashboardEjGauge), new PropertyMetadata(1, (obj, args) =>
        {
        }));

        /// <summary>
        /// Gets or sets the multiple gauge design.
        /// </summary>
        public GaugeDesign MultipleGaugeDesign
        {
            get { return (GaugeDesign)GetValue(MultipleGaugeDesignProperty); }
            set { SetValue(MultipleGaugeDesignProperty, value); }
        }

        /// <summary>
        /// Gets or sets the multiple gauge design count.
        /// </summary>
        public int MultipleGaugeDesignCount
        {
            get { return (int)GetValue(MultipleGaugeDesignCountProperty); }
            set { SetValue(MultipleGaugeDesignCountProperty, value); }
        } 
        #endregion

        #region Dependency Property
        /// <summary>
        /// Gets or sets the width of the wrap panel.
        /// </summary>
        /// <value>
        /// The width of the wrap panel.
        /// </value>
        internal double WrapPanelWidth
        {
            get { return (double)GetValue(WrapPanelWidthProperty); }
            set { SetValue(WrapPanelWidthProperty, value); }
        }
        /// <summary>
        /// Gets or sets the height of the wrap panel.
        /// </summary>
        /// <value>
        /// The height of the wrap panel.
        /// </value>
        internal double WrapPanelHeight
        {
            get { return (double)GetValue(WrapPanelHeightProperty); }
            set { SetValue(WrapPanelHeightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width of the wrap panel.
        /// </summary>
        /// <value>
        /// The width of the wrap panel.
        /// </value>
        public static readonly DependencyProperty WrapPanelWidthProperty = DependencyProperty.Register("WrapPanelWidth", typeof(double), typeof(DashboardEjGauge), new PropertyMetadata());
        /// <summary>
        /// Gets or sets the height of the wrap panel.
        /// </summary>
        /// <value>
        /// The height of the wrap panel.
        /// </value>
        public static readonly DependencyProperty WrapPanelHeightProperty = DependencyProperty.Register("WrapPanelHeight", typeof(double), typeof(DashboardEjGauge), new PropertyMetadata()); 
        #endregion

        #region Polymorphism
        /// <summary>
        /// Drops the stored selection and asks the page to clear its own. WebBrowser must be
        /// non-null here, since the call is made without a check.
        /// </summary>
        public override void ClearFilter()
        {
            SelectedFilterInfo = null;
            WebBrowser.ExecuteScriptAsync("ClearFilter()");
        }
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        public override void OnIsMasterChanged(bool changedValue)
        {
            // Switching master filtering off clears any existing selection before the base class
            // handles the change, so no filter stays active on a gauge that no longer filters.
            if (!changedValue)
            {
                ClearFilter();
            }
            base.OnIsMasterChanged(changedValue);
            if (WebBrowser != null)
            {
                // Tells the page the new state as a JavaScript literal. bool.ToString gives "True"
                // or "False", so ToLower turns it into "true" or "false".
                WebBrowser.ExecuteScriptAsync("setMasterFilter(" + this.IsMasterFilter.ToString().ToLower(CultureInfo.InvariantCulture) + ")");
            }
        }
        public override IDashboardItem Clone()
        {
            // Copies the configuration into a new gauge through an object initializer, so the new
            // instance's property callbacks run during construction. ItemSource and GaugeSource
            // are not copied, so the clone starts with no gauge data of its own.
            var gauge = new DashboardEjGauge
            {
                DataEngine = DataEngine,
                CurrentDashboardReport = CurrentDashboardReport,
                GaugeFrameType = GaugeFrameType,
                LabelFormat = LabelFormat,
                LabelPosition = LabelPosition,
                ValueDirection = ValueDirection,
                ShowLabel = ShowLabel,
                RangeColor = RangeColor,
                CustomLabelText = CustomLabelText,
                ShowCustomLabel = ShowCustomLabel,
                IsMasterFilter = this.IsMasterFilter,
                IgnoreMasterFilter = this.IgnoreMasterFilter,
                HasSeriesField = HasSeriesField,
                HasGoalValue = HasGoalValue,
                _columnWithHighData = _columnWithHighData,
                IsLinked = IsLinked,
                DashboardLinkContent = DashboardLinkContent,
                DashboardLinks = DashboardLinks.Clone() as DashboardLink,
                IsAutoMinimum = this.IsAutoMinimum,
                IsAutoMaximum = this.IsAutoMaximum,
                CustomMinimum = this.CustomMinimum,
                CustomMaximum = this.CustomMaximum,
                SelectedFilterInfo = SelectedFilterInfo, ActionCollection = ActionCollection
            };

            // The column URL details and master widget details are rebuilt from per-item Clone
            // calls and assigned after the initializer. They replace whatever lists the cloned
            // DashboardLinks object holds.
            var columnLink = new ObservableCollection<GridColumnUrlDetails>();
            foreach (GridColumnUrlDetails cloneObject in DashboardLinks.ColumnUrlDetailsList)
            {
                columnLink.Add(cloneObject.Clone() as GridColumnUrlDetails);
            }

            var masterCopy = DashboardLinks.MasterWidgetCollection.Select(master => master.Clone() as MasterWidgetDetail).ToList();

            gauge.DashboardLinks.MasterWidgetCollection = masterCopy;

            gauge.DashboardLinks.ColumnUrlDetailsList = columnLink;
            return gauge;
        }

        public override void ResetProperties()
        {
            // IsReset stays true while the defaults are reassigned and Reset and Refresh run, and
            // it is cleared only at the end. The values set below match the metadata defaults
            // registered for these properties above.
            IsReset = true;
            var converter = new BrushConverter();
            ValueDirection = ValueDirection.HigherValuesAreBetter;
            IsMasterFilter = false;
            IgnoreMasterFilter = false;
            IsAutoMinimum = true;
            IsAutoMaximum = true;
            CustomMinimum = 0;
            CustomMaximum = 100;
            CustomLabelText = string.Empty;
            ShowCustomLabel = false;
            // The default color is converted again here rather than read from the metadata, giving
            // a new brush. The RangeColor callback refreshes only when the printed color differs.
            RangeColor = (Brush)converter.ConvertFromString("#77A7FB");
            Reset();
            Refresh();
            IsReset = false;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public sealed override void Dispose()
        {
            // The public Dispose does all cleanup through Dispose(true) and suppresses
            // finalization, since no finalizer path exists.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// release all the resources used by this instance of the <see cref="T:DashboardEjGauge"/> class.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged 
        /// resources; <c>false</c> to release only unmanaged resources.</param>
        private void Dispose(bool disposing)
        {
            // Only the disposing path does work. The cached table is disposed and nulled, the base
            // resources are released, and then the size handler is detached so a later resize
            // cannot call Refresh on the disposed control.
            if (disposing)
            {
                if (ItemSource != null)
                {
                    ItemSource.Dispose();
                    ItemSource = null;
                }

                base.Dispose();

                this.SizeChanged -= DashboardEjGauge_SizeChanged;
            }
        }

        /// <summary>
        /// Updates the gauge configuration when the active columns of the data engine change.
        /// </summary>
        /// <param name="sender">The dashboard report.</param>
        /// <param name="args">The engine changed event arguments.</param>
        public override void DataEngineActiveColumnsChanged(object sender, EngineChangedEventArgs args)
        {
            // The sender must be a DashboardReport, because dashboardReport is dereferenced below
            // without a null check.
            var dashboardReport = sender as DashboardReport;
            // The data-restriction banner on the enclosing designer follows args.IsFiltered. It is
            // updated before the ownership checks, so it changes even for events that belong to
            // another report.
            var controlDesigner = ResizingAdorner.FindParent<ControlDesigner>(this);
            if (controlDesigner != null)
            {
                controlDesigner.WidgetDataRestrictionInfo = args.IsFiltered ? Visibility.Visible : Visibility.Collapsed;
                controlDesigner.WidgetDataRestrictionInfoText = ResourceWrapper.WidgetsDataRestrictedRecordsAlert;
            }

            // Starts empty so the blended-source test below passes when no engine is attached or
            // nothing is blended.
            var blendedDataSources = new List<string>();
            if (DataEngine != null)
            {
                blendedDataSources = DataDesignViewModel.GetBlendingDataSourcesAndSchemas(dashboardReport.ActiveReport).Item1;
            }

            if (args != null && dashboardReport.ActiveReport != null)
            {
                // Ignores events meant for other widgets: no Tag, a blend that excludes the active
                // report's data source, or an active report whose name differs from the Tag. For
                // example, Tag "Report2" with active report "Report1" returns here before any
                // state changes. The test runs only when both args and the active report are
                // non-null.
                if (Tag == null || (blendedDataSources.Count > 0 && !blendedDataSources.Contains(dashboardReport.ActiveReport.DataSourceName)) || (Tag != null && dashboardReport.ActiveReport.ReportName != Tag.ToString()))
                {
                    return;
                }
            }

            base.DataEngineActiveColumnsChanged(sender, args);

            if (dashboardReport.ActiveReport != null && DataEngine != null)
            {
                // Hides the no-data notice. The GaugeValue property turns it back on when the
                // configured gauge gets an empty table.
                ShowWidgetInfo = false;
                RelationalReport report = dashboardReport.Reports[Tag.ToString()];
                // When a field was dropped and nothing was added, the previously tracked field is
                // kept. Otherwise the added field, possibly null, becomes the one the large-data
                // alert in ApplyExpression asks about.
                _currentSchemaInfo = args.DroppedFieldSource != null && args.AddedSchemaInfo == null ? _currentSchemaInfo : args.AddedSchemaInfo;
                // Clears any earlier waiver so every column change checks the large-data threshold
                // again.
                IgnoreDataWaitAge = false;

                if (report != null)
                {
                    SchemaInfo actualColumn = report.ColumnElements.Find(i => i.AxisType == AxisType.ActualValue);
                    // The gauge counts as configured when it has an actual-value column, a target
                    // row field or a series calculation.
                    IsControlConfigured = actualColumn != null || report.RowElements.Count > 0 || report.Calculations.Count > 0;
                    IsEnableValueDirection = actualColumn != null && report.RowElements.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
                    // A series needs something to show, so HasSeriesField requires a calculation
                    // plus either an actual column or a target field. Setting it to false also
                    // turns master filtering off through its callback.
                    HasSeriesField = report.Calculations.Count != 0 && (actualColumn != null || report.RowElements.Count != 0);
                    HasGoalValue = report.RowElements.Count != 0;
                    // The remembered caption survives only while a series field exists. With no
                    // calculations the next series field can raise the alert again.
                    _columnWithHighData = report.Calculations.Count > 0 ? _columnWithHighData : string.Empty;
                    ItemSource = args.ItemsSource as DataTable;
                    // The filter dialog opened from ApplyExpression reads its values from
                    // ActiveControlTable, so the new table must be stored on the report before
                    // ApplyExpression runs.
                    report.ActiveControlTable = ItemSource;
                    ApplyExpression();
                }
            }
        }

        /// <summary>
        /// Builds the gauge values from the source data table and refreshes the gauge.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals")]
        internal void ApplyExpression()
        {
            // Every failure in the build is logged and shown as an information box instead of
            // propagating to the engine's event.
            try
            {
                if (ItemSource == null)
                {
                    // An empty table stands in for no data so the row loops below run zero times.
                    ItemSource = new DataTable();
                }

                // Needs an engine, a Tag naming a report, and the current dashboard report.
                // Without them GaugeSource is left as it was and no refresh happens.
                if (DataEngine != null && !string.IsNullOrEmpty(Tag.ToString()) && CurrentDashboardReport != null)
                {
                    RelationalReport report = CurrentDashboardReport.Reports[Tag.ToString()];
                    // Entries are keyed by series text, or by "SingleValue" when there is no
                    // series, and replace GaugeSource as a whole at the end.
                    var gaugeSource = new Dictionary<string, GaugeValue>();

                    // Without a series field the gauge shows one value. Each loop below overwrites
                    // the same property, so with several rows only the last row counts.
                    if (report.Calculations.Count == 0)
                    {
                        var singleValue = new GaugeValue();
                        SchemaInfo actualColumn = report.ColumnElements.Find(i => i.AxisType == AxisType.ActualValue);
                        SchemaInfo minimumColumn = report.ColumnElements.Find(i => i.AxisType == AxisType.MinimumValue);
                        SchemaInfo maximumColumn = report.ColumnElements.Find(i => i.AxisType == AxisType.MaximumValue);

                        if (actualColumn != null)
                        {
                            singleValue.HasActualValue = true;
                            foreach (DataRow row in ItemSource.Rows)
                            {
                                // DBNull becomes 0, and conversion uses the invariant culture so
                                // stored numbers parse the same way under any user culture.
                                singleValue.ActualValue = row[actualColumn.UniqueColumnName] != DBNull.Value ? Convert.ToDouble(row[actualColumn.UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                            }
                        }

                        IsMinimumColumnBind = minimumColumn != null;
                        IsMaximumColumnBind = maximumColumn != null;
                        // Setting IsColumnBinding here raises its callback on a real change, which
                        // puts both range bounds back to automatic.
                        IsColumnBinding = IsMaximumColumnBind || IsMinimumColumnBind;

                        if (minimumColumn != null)
                        {
                            foreach (DataRow row in ItemSource.Rows)
                            {
                                singleValue.RangeStartValue = row[minimumColumn.UniqueColumnName] != DBNull.Value ? Convert.ToDouble(row[minimumColumn.UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                            }
                        }

                        if (maximumColumn != null)
                        {
                            foreach (DataRow row in ItemSource.Rows)
                            {
                                singleValue.RangeEndValue = row[maximumColumn.UniqueColumnName] != DBNull.Value ? Convert.ToDouble(row[maximumColumn.UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                            }
                        }

                        if (report.RowElements.Count != 0)
                        {
                            singleValue.HasTarget = true;
                            foreach (DataRow row in ItemSource.Rows)
                            {
                                singleValue.TargetValue = row[report.RowElements[0].UniqueColumnName] != DBNull.Value ? Convert.ToDouble(row[report.RowElements[0].UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                            }
                        }

                        ItemSource.Locale = CultureInfo.InvariantCulture;
                        // An entry is added only when there is something to show. A report with
                        // only minimum and maximum columns gives an empty source, and the
                        // GaugeValue property then renders the placeholder or the no-data notice.
                        if (report.RowElements.Count != 0 || actualColumn != null)
                        {
                            gaugeSource.Add("SingleValue", singleValue);
                        }
                    }
                    else if (report.Calculations.Count == 1)
                    {
                        // A series alone is not enough, so at least one column or row element must
                        // exist before rows are turned into gauges.
                        if (report.ColumnElements.Count != 0 || report.RowElements.Count != 0)
                        {
                            DataTable table = ItemSource;
                            // When custom date formatting applies, the rows below read the
                            // returned table. If that table has a "<series>_DisplayValue" column,
                            // it supplies each gauge's title.
                            if (report.Calculations[0].IsCustomDateApplied)
                            {
                                table = RelationalEngine.AdvancedCustomDateFormatValues(table, report.Calculations);
                            }

                            // With no tracked field, the first calculation is treated as the field
                            // the large-data alert concerns.
                            if (_currentSchemaInfo == null && report.Calculations.Count > 0)
                            {
                                _currentSchemaInfo = report.Calculations[0];
                            }

                            // The alert is raised only when the table has more than ThresholdValue
                            // rows (21 or more with 20), no waiver is active, the tracked field is
                            // one of the calculations and the designer reports a freshly dropped
                            // column. For example, dropping a series with 25 values prompts, and
                            // one with 20 does not.
                            if (table.Rows.Count > ThresholdValue && !IgnoreDataWaitAge && _currentSchemaInfo != null
                                && report.Calculations.Any(i => i.UniqueColumnName == _currentSchemaInfo.UniqueColumnName)
                                && (System.Windows.Application.Current.MainWindow as MainWindow).DashboardDesigner.isColumnDropped)
                            {
                                string seriesCaption = report.Calculations.Count > 0 ? report.Calculations[0].Caption : "";
                                // A series already accepted with No is not asked about again.
                                if (_columnWithHighData != seriesCaption)
                                {
                                    string alertMessage = ResourceWrapper.DashboardControlsAlertMessageEjGaugeDataHighText + Environment.NewLine + ResourceWrapper.DashboardControlsAlertMessageClickYesToFilter + Environment.NewLine + ResourceWrapper.DashboardControlsAlertMessageClickNoToContinue;
                                    // The first pass shows the alert and sets IgnoreAlert. A later
                                    // pass that finds it set goes to the else branch below, which
                                    // waives the alert silently and resets the flag.
                                    if (!IgnoreAlert)
                                    {
                                        IgnoreAlert = true;
                                        // Yes opens a filter dialog for the series, No renders
                                        // every value, and Cancel removes the series field.
                                        MessageBoxResult result = AlertBox.Show(alertMessage, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.None, MessageBoxOptions.None);
                                        if (result == MessageBoxResult.No)
                                        {
                                            // Accepting all rows waives the threshold for this
                                            // pass and remembers the caption so the same series is
                                            // not asked about again.
                                            IgnoreDataWaitAge = true;
                                            _columnWithHighData = seriesCaption;
                                        }
                                        else if (result == MessageBoxResult.Cancel)
                                        {
                                            // The series calculation is taken out of the report
                                            // and the designer is told the columns changed, so the
                                            // widget rebuilds without it. The method returns
                                            // without rendering.
                                            report.Calculations.Remove(_currentSchemaInfo);
                                            _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(DataEngine, CurrentDashboardReport, null);
                                            return;
                                        }
                                        else
                                        {
                                            // The dialog is preloaded from the tracked field: its
                                            // top-N flag, include mode and condition flag. The
                                            // condition operator defaults to "=".
                                            var filterBox = new FilterBox();
                                            filterBox.ViewModel.SchemaNode = _currentSchemaInfo;
                                            filterBox.ViewModel.Table = report.ActiveControlTable;
                                            filterBox.ViewModel.DataEngine = DataEngine;
                                            filterBox.ViewModel.IsTopFilter = _currentSchemaInfo.IsTop;
                                            filterBox.ViewModel.IsInclude = _currentSchemaInfo.IsFilter ? _currentSchemaInfo.IsInclude : filterBox.ViewModel.IsInclude;
                                            filterBox.ViewModel.HasCondition = _currentSchemaInfo.HasCondition;
                                            filterBox.ViewModel.SelectedCondition = "=";

                                            try
                                            {
                                                // Connection details are looked up by the engine's
                                                // data source name. A failed lookup throws and lands
                                                // in the catch below, which logs and shows the
                                                // error.
                                                RelationalConnectionProperties connectionProperties = DataSourceWizardViewModel.RdbDictionary[DataEngine.DataSourceName];
                                                if (connectionProperties != null)
                                                {
                                                    var measures = new ObservableCollection<Measures>();
                                                    // Measures are gathered across every schema entry.
                                                    // The duplicate check reads the view model's
                                                    // Measures, which is reassigned to the gathered list
                                                    // after each schema entry.
                                                    foreach (SchemaInfo schema in connectionProperties.SchemaDetails)
                                                    {
                                                        // Analysis connections offer only the measures
                                                        // inside selected measure groups. Other connections
                                                        // offer every element, flagged as an aggregation
                                                        // expression when it is both an expression and an
                                                        // aggregation.
                                                        if (DataEngine.ConnectionType == ConnectionProviderType.ANALYSIS)
                                                        {
                                                            foreach (SchemaInfo element in schema.SchemaInfoCollection.Where(i => i.TreeNodeType == NodeType.MeasureGroup))
                                                            {
                                                                foreach (SchemaInfo measure in element.SchemaInfoCollection)
                                                                {
                                                                    if (!filterBox.ViewModel.Measures.Any(i => i.UniqueColumnName.Contains(element.UniqueColumnName)) && element.IsSelected)
                                                                    {
                                                                        measures.Add(new Measures { AliasName = measure.Caption, UniqueColumnName = measure.UniqueColumnName });
                                                                        // The summary dictionary maps each offered measure's
                                                                        // name to its column type for the dialog.
                                                                        filterBox.ViewModel.SummaryDictionary.Add(measure.UniqueColumnName, measure.ColumnType);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            foreach (SchemaInfo element in schema.SchemaInfoCollection)
                                                            {
                                                                if (!filterBox.ViewModel.Measures.Any(i => i.UniqueColumnName.Contains(element.UniqueColumnName)))
                                                                {
                                                                    measures.Add(new Measures { AliasName = element.Caption, UniqueColumnName = element.UniqueColumnName, IsAggregationExpression = element.IsExpression && element.IsAggregation });
                                                                    filterBox.ViewModel.SummaryDictionary.Add(element.UniqueColumnName, element.ColumnType);
                                                                }
                                                            }
                                                        }

                                                        filterBox.ViewModel.Measures = measures;
                                                    }

                                                    // When the report has no column elements, the
                                                    // summary lists follow the type of the first schema
                                                    // field. A dimension gets dimension summaries with
                                                    // Count in place of None, an aggregation expression
                                                    // gets Expression, and anything else gets measure
                                                    // summaries with Sum in place of None.
                                                    if (connectionProperties.SchemaDetails[0].SchemaInfoCollection.Count > 0 && report.ColumnElements.Count == 0)
                                                    {
                                                        SchemaInfo firstSchema = connectionProperties.SchemaDetails[0].SchemaInfoCollection[0];
                                                        if (firstSchema.ColumnType == FieldType.Dimension)
                                                        {
                                                            filterBox.ViewModel.Summaries = filterBox.ViewModel.DimensionSummary;
                                                            if (filterBox.ViewModel.SelectedSummaryForTop == SummaryType.None)
                                                            {
                                                                filterBox.ViewModel.SelectedSummaryForTop = SummaryType.Count;
                                                            }

                                                            if (filterBox.ViewModel.SelectedSummaryForCondition == SummaryType.None)
                                                            {
                                                                filterBox.ViewModel.SelectedSummaryForCondition = SummaryType.Count;
                                                            }
                                                        }
                                                        else if (firstSchema.IsExpression && firstSchema.IsAggregation)
                                                        {
                                                            filterBox.ViewModel.Summaries = filterBox.ViewModel.AggregationExpressionSummary;
                                                            filterBox.ViewModel.SelectedSummaryForTop = SummaryType.Expression;
                                                            filterBox.ViewModel.SelectedSummaryForCondition = SummaryType.Expression;
                                                        }
                                                        else
                                                        {
                                                            filterBox.ViewModel.Summaries = filterBox.ViewModel.MeasureSummary;
                                                            if (filterBox.ViewModel.SelectedSummaryForTop == SummaryType.None)
                                                            {
                                                                filterBox.ViewModel.SelectedSummaryForTop = SummaryType.Sum;
                                                            }

                                                            if (filterBox.ViewModel.SelectedSummaryForCondition == SummaryType.None)
                                                            {
                                                                filterBox.ViewModel.SelectedSummaryForCondition = SummaryType.Sum;
                                                            }
                                                        }
                                                    }
                                                }

                                                // An existing top-N filter is restored into the
                                                // dialog. A stored "Top_" prefix is cut by
                                                // Substring(4), so "Top_Sales" selects the measure
                                                // named "Sales".
                                                if (_currentSchemaInfo.IsTop)
                                                {
                                                    filterBox.ViewModel.Mode = _currentSchemaInfo.SortingOrder;
                                                    filterBox.ViewModel.TopCount = _currentSchemaInfo.TopCount;
                                                    string measureName = _currentSchemaInfo.TopMeasureName.Contains("Top_") ? _currentSchemaInfo.TopMeasureName.Substring(4) : _currentSchemaInfo.TopMeasureName;
                                                    filterBox.ViewModel.SelectedMeasureForTop = filterBox.ViewModel.Measures.FirstOrDefault(i => i.UniqueColumnName == measureName);
                                                    filterBox.ViewModel.SelectedSummaryForTop = _currentSchemaInfo.TopNSummaryType;
                                                    filterBox.ViewModel.ShowOthersGroup = _currentSchemaInfo.ShowOtherGroup;
                                                }
                                                else if (report.ColumnElements.Count > 0)
                                                {
                                                    // Without a stored top-N filter, the dialog picks
                                                    // the measure whose name equals the string form of
                                                    // the first Measure column, or else the first
                                                    // offered measure.
                                                    Measures topMeasure = filterBox.ViewModel.Measures.FirstOrDefault(head => head.UniqueColumnName == Convert.ToString(report.ColumnElements.FirstOrDefault(i => i.ColumnType == FieldType.Measure), CultureInfo.InvariantCulture));
                                                    filterBox.ViewModel.SelectedMeasureForTop = topMeasure ?? filterBox.ViewModel.Measures[0];
                                                }

                                                if (_currentSchemaInfo.HasCondition)
                                                {
                                                    // A stored "Condition_" prefix is 10 characters
                                                    // long, so "Condition_Sales" becomes "Sales". The
                                                    // first stored value fills the dialog's value, and a
                                                    // second one, when present, fills its second value.
                                                    string measureName = _currentSchemaInfo.ConditionMeasureName.Contains("Condition_") ? _currentSchemaInfo.ConditionMeasureName.Substring(10) : _currentSchemaInfo.ConditionMeasureName;
                                                    filterBox.ViewModel.SelectedMeasureForCondition = filterBox.ViewModel.Measures.FirstOrDefault(i => i.UniqueColumnName == measureName);
                                                    filterBox.ViewModel.SelectedSummaryForCondition = _currentSchemaInfo.ConditionSummaryType;
                                                    filterBox.ViewModel.SelectedCondition = _mainWindow.ViewModel.GetMeasureConditionString(_currentSchemaInfo.MeasureConditions);
                                                    filterBox.ViewModel.SelectedValue = _currentSchemaInfo.Values[0].ToString(CultureInfo.InvariantCulture);
                                                    if (_currentSchemaInfo.Values.Count > 1)
                                                    {
                                                        filterBox.ViewModel.SecondValue = _currentSchemaInfo.Values[1].ToString(CultureInfo.InvariantCulture);
                                                    }
                                                }
                                                else if (report.ColumnElements.Count > 0)
                                                {
                                                    Measures conditionMeasure = filterBox.ViewModel.Measures.FirstOrDefault(head => head.UniqueColumnName == Convert.ToString(report.ColumnElements.FirstOrDefault(i => i.ColumnType == FieldType.Measure), CultureInfo.InvariantCulture));
                                                    filterBox.ViewModel.SelectedMeasureForCondition = conditionMeasure ?? filterBox.ViewModel.Measures[0];
                                                }

                                                if (DataEngine != null)
                                                {
                                                    // With an engine attached, the dialog places no
                                                    // limit on the number of values it lists.
                                                    filterBox.ViewModel.MaxCount = int.MaxValue;
                                                }

                                                // The handler runs when the dialog reports a result.
                                                // A created filter is written back into the tracked
                                                // field and the report's top-N list, then the
                                                // designer rebuilds the widget. Otherwise the
                                                // remembered caption is cleared and the designer is
                                                // notified with the field.
                                                filterBox.ViewModel.FilterExecuted += (filterSender, filterArgs) =>
                                                {
                                                    var filterViewModel = filterSender as FilterBoxViewModel;
                                                    if (filterArgs.IsCreated)
                                                    {
                                                        if (filterViewModel != null)
                                                        {
                                                            _currentSchemaInfo.NullValue = filterViewModel.NullValueFormat;
                                                            _currentSchemaInfo.CustomText = filterViewModel.CustomText;
                                                            // Checking every value means no filter, so
                                                            // FilterInfo becomes null.
                                                            _currentSchemaInfo.FilterInfo = filterViewModel.IsCheckAll == true ? null : filterViewModel.FilterInfo;

                                                            List<string> filterValues;
                                                            // Exact-date filters and check-all keep no value
                                                            // list. Otherwise the selected items are stored,
                                                            // with null items turned into empty strings.
                                                            if (filterViewModel.IsExactDateSchema)
                                                            {
                                                                filterValues = new List<string>();
                                                            }
                                                            else if (filterViewModel.IsCheckAll != true)
                                                            {
                                                                filterValues = filterViewModel.SelectedItemsToFilter.Select(i => i ?? "").ToList();
                                                            }
                                                            else
                                                            {
                                                                filterValues = new List<string>();
                                                            }

                                                            _currentSchemaInfo.FilterValues.Clear();
                                                            _currentSchemaInfo.FilterValues.AddRange(filterValues);
                                                            _currentSchemaInfo.IsTop = filterViewModel.IsTopFilter;
                                                            _currentSchemaInfo.IsFilter = true;
                                                            _currentSchemaInfo.SortingOrder = filterViewModel.Mode;
                                                            _currentSchemaInfo.TopCount = filterViewModel.TopCount;
                                                            _currentSchemaInfo.TopMeasureName = filterViewModel.SelectedMeasureForTop.UniqueColumnName;
                                                            _currentSchemaInfo.TopNSummaryType = filterViewModel.SelectedSummaryForTop;
                                                            _currentSchemaInfo.IsInclude = filterViewModel.IsInclude;
                                                            _currentSchemaInfo.DisplaySeries = DisplayFormat.Custom;
                                                            _currentSchemaInfo.HasCondition = filterViewModel.HasCondition;
                                                            _currentSchemaInfo.ConditionMeasureName = filterViewModel.SelectedMeasureForCondition.UniqueColumnName;
                                                            _currentSchemaInfo.ConditionSummaryType = filterViewModel.SelectedSummaryForCondition;
                                                            _currentSchemaInfo.MeasureConditions = _mainWindow.ViewModel.GetMeasureCondition(filterViewModel.SelectedCondition);
                                                            _currentSchemaInfo.Values.Clear();
                                                            _currentSchemaInfo.Values.Add(Convert.ToDouble(filterViewModel.SelectedValue, CultureInfo.InvariantCulture));
                                                            _currentSchemaInfo.Values.Add(Convert.ToDouble(filterViewModel.SecondValue, CultureInfo.InvariantCulture));
                                                        }

                                                        // An existing top-N entry for the same field is
                                                        // replaced, so the report keeps at most one entry
                                                        // per field.
                                                        if (report.TopNFilterElements.Any(i => i.UniqueColumnName == _currentSchemaInfo.UniqueColumnName))
                                                        {
                                                            report.TopNFilterElements.Remove(report.TopNFilterElements.First(i => i.UniqueColumnName == _currentSchemaInfo.UniqueColumnName));
                                                            report.TopNFilterElements.Add(_currentSchemaInfo);
                                                        }
                                                        else
                                                        {
                                                            report.TopNFilterElements.Add(_currentSchemaInfo);
                                                        }

                                                        if (_mainWindow.DashboardDesigner != null)
                                                        {
                                                            _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(DataEngine, CurrentDashboardReport, null);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        _columnWithHighData = string.Empty;
                                                        if (_mainWindow.DashboardDesigner != null)
                                                        {
                                                            _mainWindow.DashboardDesigner.NotifyActiveColumnChanged(DataEngine, CurrentDashboardReport, _currentSchemaInfo);
                                                        }
                                                    }

                                                    if (filterViewModel != null)
                                                    {
                                                        filterViewModel.EnableButton = false;
                                                    }
                                                };

                                                // The modal dialog ends this pass. The handler's
                                                // designer notification starts a new data pass that
                                                // renders with the chosen filter.
                                                filterBox.ShowDialog();
                                                return;
                                            }
                                            catch (Exception exception)
                                            {
                                                // After logging and showing the error, execution
                                                // leaves the alert block and continues to the row
                                                // loop, which renders every row.
                                                ExceptionLog.WriteExceptionLog(exception, null);
                                                AlertBox.Show(exception, MessageBoxImage.Error);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // This is the silent pass after an alert was shown: the
                                        // threshold is waived, the caption remembered and the
                                        // alert flag reset for next time.
                                        IgnoreDataWaitAge = true;
                                        _columnWithHighData = seriesCaption;
                                        IgnoreAlert = false;
                                    }
                                }
                            }

                            // Each row becomes one gauge whose key and value come from the series
                            // column.
                            foreach (DataRow row in table.Rows)
                            {
                                string seriesColumnName = report.Calculations[0].UniqueColumnName;
                                SchemaInfo actualColumn = report.ColumnElements.Find(i => i.AxisType == AxisType.ActualValue);
                                SchemaInfo minimumColumn = report.ColumnElements.Find(i => i.AxisType == AxisType.MinimumValue);
                                SchemaInfo maximumColumn = report.ColumnElements.Find(i => i.AxisType == AxisType.MaximumValue);

                                // The binding flags and IsColumnBinding are set again for each row
                                // with the same values, and its callback runs only on the first
                                // real change.
                                IsMinimumColumnBind = minimumColumn != null;
                                IsMaximumColumnBind = maximumColumn != null;
                                IsColumnBinding = IsMaximumColumnBind || IsMinimumColumnBind;

                                var gaugeValue = new GaugeValue();
                                if (actualColumn != null)
                                {
                                    gaugeValue.HasActualValue = true;
                                    gaugeValue.ActualValue = row[actualColumn.UniqueColumnName] != DBNull.Value ? Convert.ToDouble(row[actualColumn.UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                                }

                                if (report.RowElements.Count != 0)
                                {
                                    gaugeValue.HasTarget = true;
                                    gaugeValue.TargetValue = row[report.RowElements[0].UniqueColumnName] != DBNull.Value ? Convert.ToDouble(row[report.RowElements[0].UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                                }

                                if (minimumColumn != null)
                                {
                                    gaugeValue.RangeStartValue = row[minimumColumn.UniqueColumnName] != DBNull.Value ? Convert.ToDouble(row[minimumColumn.UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                                }

                                if (maximumColumn != null)
                                {
                                    gaugeValue.RangeEndValue = row[maximumColumn.UniqueColumnName] != DBNull.Value ? Convert.ToDouble(row[maximumColumn.UniqueColumnName], CultureInfo.InvariantCulture) : 0;
                                }

                                // The label joins the actual and target captions. For example,
                                // "Sales" and "Quota" give "Sales Vs Quota". Without an actual
                                // column the first row field's caption is used.
                                if (report.RowElements.Count > 0 && actualColumn != null)
                                {
                                    ValueLabelText = actualColumn.Caption + " Vs " + report.RowElements[0].Caption;
                                }
                                else if (actualColumn != null)
                                {
                                    ValueLabelText = actualColumn.Caption;
                                }
                                else
                                {
                                    ValueLabelText = report.RowElements[0].Caption;
                                }

                                string displayColumnName = seriesColumnName + "_DisplayValue";
                                // A DBNull or null series value shows as "(Null)" and an empty one
                                // as "(Blank)". The text is also the dictionary key, so a repeated
                                // series text makes Dictionary.Add throw, and the outer catch
                                // reports it.
                                gaugeValue.Value = row[seriesColumnName] is DBNull || row[seriesColumnName] == null ? "(Null)" : string.IsNullOrEmpty(row[seriesColumnName].ToString()) ? "(Blank)" : row[seriesColumnName].ToString();
                                // The title uses the display column when custom date formatting
                                // applies and that column exists. Otherwise the title equals the
                                // series text.
                                gaugeValue.Title = report.Calculations[0].IsCustomDateApplied && table.Columns.Contains(displayColumnName)
                                    ? (row[displayColumnName] is DBNull || row[displayColumnName] == null ? "(Null)" : string.IsNullOrEmpty(row[displayColumnName].ToString()) ? "(Blank)" : row[displayColumnName].ToString())
                                    : gaugeValue.Value;
                                gaugeSource.Add(gaugeValue.Value, gaugeValue);
                            }
                        }
                    }

                    // GaugeSource is replaced only after all rows are read, so a failure part-way
                    // leaves the previous gauges in place.
                    GaugeSource = gaugeSource;
                    Refresh();
                }
            }
            catch (Exception exception)
            {
                ExceptionLog.WriteExceptionLog(exception, null);
                // Failures are shown with OK and Cancel buttons and an information icon, and the
                // result is not used.
                AlertBox.Show(exception.Message, MessageBoxButton.OKCancel, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.None);
            }
        }

        #endregion

        #region Polymorphism Functions

        /// <summary>
        /// This function called to initialize the gauge with default properties
        /// </summary>
        public DashboardEjGauge()
        {
            // A Graphics for the desktop window handle gives the screen DPI used for the scaling
            // factors.
            System.Drawing.Graphics desktop = System.Drawing.Graphics.FromHwnd(IntPtr.Zero);

            // The factor is DPI times 1.042, rounded. At 96 DPI, 96 × 1.042 = 100.032 rounds to
            // 100, so SetGaugeSize leaves sizes unchanged, while at 144 DPI it gives 150.
            double newscale = 1.042;
            _scalingFactorX = Math.Round(desktop.DpiX * newscale);

            _scalingFactorY = Math.Round(desktop.DpiY * newscale);

            // Default value stops run from 0 up to 150, with the neutral band from 75 to 100.
            RangeStops = new RangeStopsSettings { Minimum = 0, NeutralStart = 75, NeutralEnd = 100, Maximum = 150 };

            // Default percentage stops run from 0 up to 100, with the neutral band from 45 to 70.
            PercentageRangeStops = new RangeStopsSettings { Minimum = 0, NeutralStart = 45, NeutralEnd = 70, Maximum = 100 };

            // Each CustomName is the string the page receives as window.gaugeType.
            // GetGaugeTypeFromJS returns the "halfcircle" and "FullCircular" names.
            ObservableCollection<FrameType> allFrameTypes = new ObservableCollection<FrameType> {
                             new FrameType {DisplayName = ResourceWrapper.GaugePropertiesWindowAuto, CustomName = "auto"},
                             new FrameType {DisplayName = ResourceWrapper.GaugePropertiesWindowHalfCircle, CustomName = "halfcircle"},
                             new FrameType {DisplayName = ResourceWrapper.GaugePropertiesWindowHorseShaped, CustomName = "FullCircular"}
                         };

            GaugeFrameTypes = allFrameTypes;

            // Selecting the first choice raises the SelectedFrameType callback, because it
            // replaces the null default. That callback records an undo entry and refreshes.
            SelectedFrameType = allFrameTypes.First();

            this.SizeChanged += DashboardEjGauge_SizeChanged;
            Loaded += DashboardEjGauge_Loaded;
            // The type constant tells the host which kind of widget this is.
            ControlType = ControlTypeConstants.EjGauge;
        }
        private void DashboardEjGauge_Loaded(object sender, RoutedEventArgs e)
        {

            // Browser input is enabled only while IsInControlDesign is true.
            WebBrowser.IsEnabled = IsInControlDesign;
            // A refresh is requested on load only when the browser has not yet been initialized.
            if (!WebBrowser.IsBrowserInitialized)
            {
                Refresh();
            }
        }

        private void DashboardEjGauge_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Only gauges built from a series field are re-rendered on resize. Single-value and
            // placeholder gauges keep their page.
            if (GaugeSource != null)
            {
                if (GaugeSource.Count >= 1 && HasSeriesField)//added to refresh the widget in both single and multiple widget && multiple widgets
                    Refresh();

            }

        }

        private void SetGaugeSize()
        {
            // A zero dimension, as before layout, leaves the last computed size in place.
            if (ActualWidth == 0 || ActualHeight == 0)
                return;
            // At 96 DPI the factor is 100, so a 300-pixel-high control gives 300 × 100 / 100 =
            // 300.
            _gaugeHeight = ActualHeight * _scalingFactorY / 100;
            _gaugeWidth = ActualWidth * _scalingFactorX / 100;
        }

        private double _scalingFactorX;

        private double _scalingFactorY;

        /// <summary>
        /// Entries keyed by series text, or the single key "SingleValue", in the order
        /// ApplyExpression added them. The GaugeValue property and the resize handler read them.
        /// </summary>
        internal Dictionary<string, GaugeValue> GaugeSource { get; set; }
      
        /// <summary>
        /// Gets or sets a value indicating whether the large data alert is skipped.
        /// </summary>
        public bool IgnoreDataWaitAge
        {
            get;
            set;
        }

        /// <summary>
        /// Alternates between showing the large-data alert and silently waiving it, as driven by
        /// ApplyExpression.
        /// </summary>
        public bool IgnoreAlert
        {
            get
            {
                return _ignorealert;
            }
            set
            {
                _ignorealert = value;

            }
        }


        /// <summary>
        /// The field the large-data alert and filter dialog act on. DataEngineActiveColumnsChanged
        /// updates it, and ApplyExpression falls back to the first calculation.
        /// </summary>
        private SchemaInfo _currentSchemaInfo;

        /// <summary>
        /// Reads and writes the same dependency property as GaugeFrameType, so the two always agree
        /// and share its dirty-only callback.
        /// </summary>
        internal GaugeFrameType FrameType
        {
            get { return (GaugeFrameType)GetValue(GaugeFrameTypeProperty); }
            set { SetValue(GaugeFrameTypeProperty, value); }
        }

        /// <summary>
        /// Returns a copy of the cached table limited to the columns that match a column, row or
        /// calculation field of this gauge's report. It returns null when no engine, report or
        /// table is available.
        /// </summary>
        public System.Data.DataTable EjGaugeBindData
        {
            get
            {
                if (DataEngine != null)
                {
                    RelationalReport relationalReport = CurrentDashboardReport.Reports.FindReportByName(Convert.ToString(Tag, CultureInfo.InvariantCulture));
                    if (relationalReport != null)
                    {
                        var schemaInfos = new List<SchemaInfo>();
                        schemaInfos.AddRange(relationalReport.ColumnElements);
                        schemaInfos.AddRange(relationalReport.RowElements);
                        schemaInfos.AddRange(relationalReport.Calculations);
                        if (ItemSource != null)
                        {
                            using (DataTable dt = ItemSource.Copy())
                            {
                                // When the field count equals the column count, the copy is
                                // returned unchanged, on the assumption that the names correspond
                                // one to one.
                                if (schemaInfos.Count == ItemSource.Columns.Count)
                                    return dt;

                                // Columns are enumerated on the original table and removed from
                                // the copy, so the removals do not disturb the loop.
                                foreach (DataColumn column in ItemSource.Columns.Cast<DataColumn>().Where(i => !schemaInfos.Any(j => j.UniqueColumnName == i.ColumnName)))
                                {
                                    dt.Columns.Remove(column.ColumnName);
                                }

                                return dt;
                            }
                        }
                    }
                }
                return null;
            }
        }

        protected override void OnConsoleMessageChanged(ConsoleMessageEventArgs e)
        {
            base.OnConsoleMessageChanged(e);
            // Messages starting with the 13-character tag "#GaugeValues#" carry a JSON selection.
            // The payload is read from index 14, one character after the tag.
            if (e.Message.Length > 13 && e.Message.Substring(0, 13).Contains("#GaugeValues#"))
            {
                // The work is posted to the application dispatcher because it reads and sets
                // dependency properties, which must be touched on the UI thread.
                System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    string jsString = e.Message.Substring(14);
                    if (!string.IsNullOrWhiteSpace(jsString))
                    {
                        ItemSelection objSelection = new JavaScriptSerializer().Deserialize<ItemSelection>(jsString);
                        var report = CurrentDashboardReport.Reports[Tag.ToString()];

                        #region Chart Filter
                        if ((report.Calculations.Count) == 1)
                        {
                            // With exactly one calculation, the clicked gauge becomes an include
                            // filter on that series column before the base GetFilterInfo builds
                            // the stored filter.
                            objSelection.FilterType = "Include";
                            objSelection.ColumnName = report.Calculations[0].UniqueColumnName;

                            List<ItemSelection> selection = new List<ItemSelection>()
                            {
                                objSelection
                            };

                            SelectedFilterInfo = GetFilterInfo(selection, report);
                        }
                        #endregion
                    }
                }));
            }
            else if (e.Message.Length > 13 && e.Message.Substring(0, 13).Contains("#GaugeTypess#"))
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    // A payload of "halfcircle" selects the anticlockwise half circle, and any
                    // other payload selects the three-quarter circle. Through FrameType this only
                    // marks the control dirty.
                    if (e.Message.Substring(14) == "halfcircle")
                    {
                        FrameType = GaugeFrameType.HalfCircularAntiClockWise;
                    }
                    else
                    {
                        FrameType = GaugeFrameType.ThreeQuaterCircle;
                    }



                }));
            }
        }

        /// <summary>
        /// Adjust the custom range values
        /// </summary>
        private void AdjustCustomRangeValues()
        {
            //Automatic Minumum & Auto Maximum
            if (IsAutoMinimum && IsAutoMaximum)
            {
                // Both bounds automatic: the range computed by the last SetComparisonValue call is
                // copied into the custom bounds.
                CustomMinimum = RangeStartValue;
                CustomMaximum = RangeEndValue;
            }
            //Automatic Minumum && Custom Maximum
            if (IsAutoMinimum && !IsAutoMaximum)
            {
                // The chain below is a separate if, so the both-automatic case also reaches its
                // final else, which sets the indicators one unit inside the copied bounds. For
                // example, 0 to 150 gives SetDownValue 1 and SetupValue 149.
                CustomMinimum = RangeStartValue;

                SetupValue = RangeEndValue - 1;
                SetDownValue = RangeStartValue + 1;
                // A custom maximum at or below the automatic minimum is raised to one unit above
                // it. With range 0 to 200 and CustomMaximum −5, CustomMaximum and SetDownValue
                // both become 1.
                if (CustomMaximum <= RangeStartValue)
                {
                    CustomMaximum = RangeStartValue + 1;
                    SetDownValue = RangeStartValue + 1;
                }
            }
            //Custom Minumum && Auto Maximum
            else if (!IsAutoMinimum && IsAutoMaximum)
            {
                // The maximum follows the data and the custom minimum is kept below it. With range
                // 0 to 100 and CustomMinimum 120, CustomMinimum becomes 99 and SetupValue 99.
                CustomMaximum = RangeEndValue;
                SetDownValue = RangeStartValue + 1;
                SetupValue = RangeEndValue - 1; ;
                if (CustomMinimum >= RangeEndValue)
                {
                    CustomMinimum = RangeEndValue - 1;
                    SetupValue = RangeEndValue - 1;
                }
            }
            //Custom Minimum && Cutom Maximum
            else
            {
                // Both bounds custom: the indicators sit one unit inside them. An inverted pair
                // such as 50 to 40 becomes 50 to 51, with SetupValue 51 and SetDownValue 51.
                SetupValue = CustomMaximum - 1;
                SetDownValue = CustomMinimum + 1;

                if (CustomMaximum <= CustomMinimum)
                {
                    CustomMaximum = CustomMinimum + 1;
                    SetupValue = CustomMinimum + 1;
                }
            }
        }

        internal string GetGaugeTypeFromJS()
        {
            // Every frame other than the three-quarter circle maps to the half-circle name, so the
            // page supports only these two frame names.
            if (FrameType != GaugeFrameType.ThreeQuaterCircle)
            {
                return "halfcircle";
            }
            else
            {
                return "FullCircular";
            }
        }

        #region EjGauge Function
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        internal List<SelectedRowValue> GetSelectedRowValueFromJS()
        {
            var filterInfo = "";
            try
            {
                // Waits up to five seconds for the page's selection script. Any failure, including
                // a timeout or a null result, leaves an empty string to deserialize.
                filterInfo = WebBrowser.EvaluateScriptAsync("getGaugeSelectedInfo()", new TimeSpan(0, 0, 5)).Result.Result.ToString();
            }
            catch (Exception)
            {
                filterInfo = "";
            }

            return new JavaScriptSerializer().Deserialize<List<SelectedRowValue>>(filterInfo);
        }

        public override string GenerateControlString()
        {

            // Scripts are written in this order, so jQuery loads before the scripts that use it.
            IEnumerable<string> scripts = new List<string> 
                                          {
                                              "jquery-1.11.3.min.js", 
                                              "ej.dashboardViewer.web.all.min.js", 
                                              "common.js", 
                                              "circulargaugehelper.js", 
                                              "scrollevents.js", 
                                              "ej.cultures.all.min.js"
                                          };

            // Each key is a style file name and each value is the folder prefix placed before it,
            // for example "themes/" + "Style.css".
            Dictionary<string, string> styles = new Dictionary<string, string>
                                                {
                                                    {"ej.dashboardViewer.all.min.css", "themes/default-theme/"},
                                                    {"Style.css", "themes/"},
                                                    {"chromium.css", "themes/"}
                                                };

            string gaugeContent = GetHtmlString(GaugeValue, scripts, styles).ToString();
            // The page is written to an Html folder under a per-instance roaming directory and
            // named after the control's Name, so each widget needs a distinct Name.
            // File.WriteAllText overwrites an existing file and throws if the folder does not
            // exist.
            string fileName = FileAndDirectoryConstants.RoamingHtmlFolder + "App_" + (System.Windows.Application.Current.MainWindow as MainWindow).InstanceGuid + @"\Html\" + Name + ".html";
            System.IO.File.WriteAllText(fileName, gaugeContent);

            return fileName;
        }

        /// <summary>
        /// Gets the aggregation text from type.
        /// This function used to fetch the selected value fields summary as an aggregation text.
        /// </summary>
        /// <param name="summaryType">Type of the summary.</param>
        /// <returns>Selected summary as aggregate text to be sent as Actual and Target column captions respectively</returns>
        private string GetAggregationText(SummaryType summaryType)
        {
            // Prefixes are added only for non-analysis connections, and summary types not listed
            // return an empty prefix. For example, Sum with caption "Sales" gives "Sum of Sales".
            if (DataEngine.ConnectionType != ConnectionProviderType.ANALYSIS)
            {
                switch (summaryType)
                {
                    case SummaryType.Sum:
                        return "Sum of ";
                    case SummaryType.Standard_Deviation:
                        return "Std.dev. of ";
                    case SummaryType.Count:
                        return "Count of ";
                    case SummaryType.Avg:
                        return "Avg. ";
                    case SummaryType.Max:
                        return "Max. ";
                    case SummaryType.Min:
                        return "Min. ";
                    case SummaryType.Variance:
                        return "Variation of ";
                    case SummaryType.DistinctCount:
                        return "Distinct Count of ";
                    case SummaryType.Weighted_Average:
                        return "Wgt.Avg. ";
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Gets the html content of the gauge.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        public string GaugeValue
        {
            get
            {
                List<object> gaugeSource = new List<object>();
                if (GaugeSource != null && GaugeSource.Count > 0)
                {
                    // The current culture's name is passed to the page as window.formatCulture.
                    CultureInfo dataCulture = CultureInfo.CurrentCulture;

                    double customMaximum = 0;

                    // This branch needs a data engine, because report is dereferenced below to
                    // find the actual column.
                    var report = DataEngine != null ? CurrentDashboardReport.Reports[Tag.ToString()] : null;

                    foreach (KeyValuePair<string, GaugeValue> item in GaugeSource)
                    {
                        // SetComparisonValue also sets RangeStartValue and RangeEndValue as a side
                        // effect, so after each entry RangeEndValue holds that entry's end. With
                        // automatic maximum, customMaximum tracks the largest end seen, for
                        // example 500 for entries ending at 100, 500 and 200.
                        object gaugeValue = SetComparisonValue(item.Value, report);

                        if (IsAutoMaximum && RangeEndValue > customMaximum)
                        {
                            customMaximum = RangeEndValue;
                        }

                        gaugeSource.Add(gaugeValue);
                    }

                    if (!IsColumnBinding)
                    {
                        // The last entry left its own end in RangeEndValue, 200 in the example
                        // above, so without column binding it is raised to the largest end, 500,
                        // before the custom bounds are synced.
                        if (customMaximum > RangeEndValue)
                        {
                            this.RangeEndValue = customMaximum;
                        }
                    }

                    if (!IsColumnBinding)
                    {
                        AdjustCustomRangeValues();
                    }

                    StringBuilder gaugeString = new StringBuilder();
                    string columnName = string.Empty;
                    JavaScriptSerializer sr = new JavaScriptSerializer();

                    // The inline style sets the top and bottom margins of each rendered gauge's
                    // inner block.
                    gaugeString.Append("<style>.e-circulargauge > div {margin-top: 10px;margin-bottom:-15px}</style>");

                    if (DataEngine != null)
                    {
                        var activeReport = CurrentDashboardReport.Reports[Tag.ToString()];
                        // With a series field only horizontal overflow is hidden, so a list of
                        // gauges can still scroll vertically. Single gauges hide all overflow.
                        if (activeReport.Calculations.Count > 0)
                        {
                            columnName = activeReport.Calculations[0].UniqueColumnName;
                            gaugeString.Append("<body class='e-dashboardviewer' style=\"overflow-x: hidden; background-color:" + ((Theme == ControlTheme.Light) ? "#FFFFFF" : "#3A3A3A") + ";\">");
                        }
                        else
                        {
                            gaugeString.Append("<body class='e-dashboardviewer' style=\"overflow: hidden;  background-color:" + ((Theme == ControlTheme.Light) ? "#FFFFFF" : "#3A3A3A") + ";\">");
                        }
                    }
                    else
                    {
                        gaugeString.Append("<body class='e-dashboardviewer' style=\"overflow: hidden;  background-color:" + ((Theme == ControlTheme.Light) ? "#FFFFFF" : "#3A3A3A") + ";\">");
                    }
                   
                    // Page globals: the frame name, the series flag as a lowercase literal and the
                    // culture name.
                    string finalscript = "window.gaugeType='" + SelectedFrameType.CustomName.ToString() + "'; window.hasSeriesField=" + HasSeriesField.ToString().ToLowerInvariant() + "; window.formatCulture = '" + dataCulture.Name + "';";

                    gaugeString.Append("<div style=\"font-family:Roboto;font-weight:Bold;font-size:0.5px;visibility:hidden;\">gauge</div>");

                    // A single gauge that is not a master filter gets one fixed container.
                    // Otherwise CalculateGaugeSize receives the count, the series keys, the series
                    // column name and the serialized selection so the page can lay out and
                    // reselect gauges.
                    if (gaugeSource.Count == 1 && !IsMasterFilter)
                    {
                        gaugeString.Append("<div align=\"center\" style=\" background-color:" + ((Theme == ControlTheme.Light) ? "#FFFFFF" : "#3A3A3A") + "\" id=\"container0\" >");

                        gaugeString.Append("</div>");

                        gaugeString.Append("<script type=\"text/javascript\" language=\"javascript\">");

                        gaugeString.Append(finalscript);
                        gaugeString.Append("</script>");

                        gaugeString.Append("</body>");
                    }
                    else
                    {
                        List<string> gaugeCounts = new List<string>();
                        foreach (KeyValuePair<string, GaugeValue> item in GaugeSource)
                        {
                            gaugeCounts.Add(item.Key);
                        }

                        finalscript += "\n $(function () {CalculateGaugeSize(" + GaugeSource.Count + "," + sr.Serialize(gaugeCounts) + ",'" + columnName + "','" + sr.Serialize(SelectedFilterInfo) + "')});";
                    }

                    // The aggregation prefix and caption of the actual and target fields become
                    // page globals. For example, a Sum actual column "Sales" becomes "Sum of
                    // Sales".
                    SchemaInfo actualMeasureColumn = report.ColumnElements.Find(i => i.AxisType == AxisType.ActualValue);

                    // RenderGauges receives the serialized entries, and tooltip handlers are bound
                    // to every gauge the page creates, including ones added later.
                    finalscript += "\n $(function () {" +
                   "window.ActualColumn='" + (actualMeasureColumn != null ? GetAggregationText(actualMeasureColumn.SummaryType) + actualMeasureColumn.Caption : "") + "';" +
                   "window.TargetColumn='" + (report.RowElements.Count != 0 ? (GetAggregationText(report.RowElements[0].SummaryType) + report.RowElements[0].Caption) : "") + "';" +
                   "RenderGauges(" + sr.Serialize(gaugeSource) + "); $('body').on('mousemove', '.e-circulargauge', showGaugeToolTip);$('body').on('mouseleave', '.e-circulargauge', hideGaugeToolTip);}); \n";
                    

                    // Only several gauges get a scroller, sized to the window height.
                    if (gaugeSource.Count > 1)
                    {
                        finalscript += "\n $(function () {$('#wrapper').ejScroller({'height':$(window).height(),'scrollerSize':'13'});});\n";
                    }

                    //JavaScript handlers
                    gaugeString.Append("<script type=\"text/javascript\" language=\"javascript\">");

                    // The master-filter state is set before the rendering script runs.
                    gaugeString.Append("setMasterFilter(" + IsMasterFilter.ToString().ToLower(CultureInfo.InvariantCulture) + ");");

                    gaugeString.Append(finalscript);

                    gaugeString.Append("</script>");
                    gaugeString.Append("</body>");

                    return gaugeString.ToString();
                }
                else
                {

                    StringBuilder gaugeString = new StringBuilder();
                 

                    // A configured gauge whose table has no rows shows the no-data notice and
                    // returns an empty page body.
                    if (ItemSource != null && ItemSource.Rows.Count == 0 && IsControlConfigured)
                    {
                        ShowWidgetInfo = true;
                    }
                    else
                    {                      
                        object gaugeValue = new object();
                        // The placeholder always works on a 0 to 100 range, so
                        // AdjustCustomRangeValues copies 0 and 100 into the automatic bounds
                        // below.
                        this.RangeStartValue = 0;
                        this.RangeEndValue = 100;

                        if (!this.IsAutoMinimum && !this.IsAutoMaximum)
                        {
                            // Sample gauge with value 60 and average 40. Each custom bound
                            // replaces 0 or 100 only when its automatic flag is off.
                            gaugeValue = new
                            {
                                TotalCount = 40,
                                Average = "40",
                                Text = ShowCustomLabel ? this.CustomLabelText : "",
                                MinimumRange = this.CustomMinimum,
                                MaximumRange = this.CustomMaximum,
                                Value = 60,
                                Title = "60",
                                RangeColor = this.RangeColor.ToString().Remove(1, 2),
                            };
                        }
                        else if (!this.IsAutoMinimum && this.IsAutoMaximum)
                        {
                            gaugeValue = new
                            {
                                TotalCount = 40,
                                Average = "40",
                                Text = ShowCustomLabel ? this.CustomLabelText : "",
                                MinimumRange = (this.CustomMinimum),
                                MaximumRange = 100,
                                Value = 60,
                                Title = "60",
                                RangeColor = this.RangeColor.ToString().Remove(1, 2),
                            };
                        }
                        else if (this.IsAutoMinimum && !this.IsAutoMaximum)
                        {
                            gaugeValue = new
                            {
                                TotalCount = 40,
                                Average = "40",
                                Text = ShowCustomLabel ? this.CustomLabelText : "",
                                MinimumRange = 0,
                                MaximumRange = (this.CustomMaximum),
                                Value = 60,
                                Title = "60",
                                RangeColor = this.RangeColor.ToString().Remove(1, 2),
                            };
                        }
                        else
                        {
                            gaugeValue = new
                            {
                                TotalCount = 40,
                                Average = "40",
                                Text = ShowCustomLabel ? this.CustomLabelText : "",
                                MinimumRange = 0,
                                MaximumRange = 100,
                                Value = 60,
                                Title = "60",
                                RangeColor = this.RangeColor.ToString().Remove(1, 2),
                            };
                        }

                        if (!IsColumnBinding)
                        {
                            AdjustCustomRangeValues();
                        }

                        JavaScriptSerializer sr = new JavaScriptSerializer();

                        // The placeholder page gets only the frame name and one RenderGauges call,
                        // with no master filter or tooltips.
                        var gaugeType = "window.gaugeType = '" + SelectedFrameType.CustomName.ToString() + "'";

                        gaugeType += "\n $(function () {RenderGauges(" + sr.Serialize(new List<object>() { gaugeValue }) + ")});  \n";

                        gaugeString.Append("<body class='e-dashboardviewer' style=\"overflow: hidden\">");

                        gaugeString.Append("<div align=\"center\" style=\"background:" + ((Theme == ControlTheme.Light) ? "#FFFFFF" : "#3A3A3A") + "\" id=\"container0\"/>");

                        //JavaScript handlers
                        gaugeString.Append("<script type=\"text/javascript\" language=\"javascript\">");

                        gaugeString.Append(gaugeType);
                        gaugeString.Append("</script>");
                        gaugeString.Append("</body>");
                    }

                    return gaugeString.ToString();
                }
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
        private object SetComparisonValue(GaugeValue gaugeValue, RelationalReport report)
        {
            // Without a report there is nothing to compare, so the caller adds null for this
            // entry.
            if (report != null)
            {
                bool hasInfinity = false;
                // An infinite target is set to 0 before any comparison or formatting.
                if (gaugeValue.HasTarget && (double.IsInfinity(gaugeValue.TargetValue)))
                {
                    hasInfinity = true;
                    gaugeValue.TargetValue = 0;
                }
                // With only a target, the target is drawn as the actual value and the target
                // marker is hidden. TargetValue keeps its number, so the variance is 0 and the
                // equal color and "●" are used: target 80 gives actual 80 and variance 0.
                if (!gaugeValue.HasActualValue && gaugeValue.HasTarget)
                {
                    gaugeValue.HasTarget = false;
                    gaugeValue.ActualValue = gaugeValue.TargetValue;
                }
                var actualMeasureColumn = report.ColumnElements.Find(i => i.AxisType == AxisType.ActualValue);

                var targetValue = gaugeValue.TargetValue;
                var actualvalue = gaugeValue.ActualValue;

                string percentageCalculation = string.Empty;
                string minmaxMeasureFormat = string.Empty;
                string cssClassName = string.Empty;

                var variance = actualvalue - targetValue;
                var arrow = string.Empty;

                ValueLabelText = string.Empty;
                GoalLabelText = string.Empty;

                if (hasInfinity)
                {
                    _percentString = "Infinity";
                }
                // Starts as an empty field description and is replaced below by the report's own
                // field object. Format changes made for a non-custom LabelFormat are therefore
                // written onto that report field.
                SchemaInfo measureFormatProperties = new SchemaInfo();

                #region Formatting Values for Gauge
                double formattedActualValue = actualvalue;
                double formattedTargetValue = targetValue;

                double rangeStartValue = 0;
                double rangeEndValue = 100;

                // Actual and target both present: both labels are formatted, the goal with the
                // first column element's settings. Actual only: the value label alone. Target
                // only, with no columns: the target's own field formats the value label.
                if (actualMeasureColumn != null && report.RowElements.Count > 0)
                {
                    ValueLabelText = FormattingEngine.GetFormattedText(actualvalue, actualMeasureColumn);
                    GoalLabelText = FormattingEngine.GetFormattedText(targetValue, report.ColumnElements[0]);

                    measureFormatProperties = report.ColumnElements[0];
                }

                else if (actualMeasureColumn != null && report.RowElements.Count == 0)
                {
                    ValueLabelText = FormattingEngine.GetFormattedText(actualvalue, actualMeasureColumn);
                    measureFormatProperties = report.ColumnElements[0];
                }
                else if (report.ColumnElements.Count == 0 && report.RowElements.Count > 0)
                {
                    ValueLabelText = FormattingEngine.GetFormattedText(targetValue, report.RowElements[0]);
                    measureFormatProperties = report.RowElements[0];
                }

                // A non-custom LabelFormat sets the format type, the unit and two decimals, with
                // CustomLabelText as suffix. It then puts LabelFormat back to Custom and reformats
                // both labels.
                if (LabelFormat != GaugeLabelFormat.Custom)
                {
                    switch (LabelFormat)
                    {
                        case GaugeLabelFormat.Abbreviated:
                            measureFormatProperties.Format = DataValueFormat.Abbreviated;
                            measureFormatProperties.FormatProperties.FormatType = DataValueFormat.Abbreviated;
                            measureFormatProperties.FormatProperties.Unit = NumberFormat.Autodetect;
                            measureFormatProperties.FormatProperties.DecimalPoints = 2;
                            measureFormatProperties.FormatProperties.Suffix = CustomLabelText;
                            break;
                        case GaugeLabelFormat.Currency:
                            measureFormatProperties.Format = DataValueFormat.Currency;
                            measureFormatProperties.FormatProperties.FormatType = DataValueFormat.Currency;
                            measureFormatProperties.FormatProperties.Unit = NumberFormat.Autodetect;
                            measureFormatProperties.FormatProperties.DecimalPoints = 2;
                            measureFormatProperties.FormatProperties.Suffix = CustomLabelText;
                            break;
                        case GaugeLabelFormat.Percentage:
                            measureFormatProperties.Format = DataValueFormat.Percentage;
                            measureFormatProperties.FormatProperties.FormatType = DataValueFormat.Percentage;
                            measureFormatProperties.FormatProperties.Unit = NumberFormat.Autodetect;
                            measureFormatProperties.FormatProperties.DecimalPoints = 2;
                            measureFormatProperties.FormatProperties.Suffix = CustomLabelText;
                            break;
                        case GaugeLabelFormat.General:
                            measureFormatProperties.Format = DataValueFormat.General;
                            measureFormatProperties.FormatProperties.FormatType = DataValueFormat.General;
                            measureFormatProperties.FormatProperties.Unit = NumberFormat.None;
                            measureFormatProperties.FormatProperties.DecimalPoints = 2;
                            measureFormatProperties.FormatProperties.Suffix = CustomLabelText;
                            break;
                    }


                    LabelFormat = GaugeLabelFormat.Custom;
                    ValueLabelText = FormattingEngine.GetFormattedText(actualvalue, measureFormatProperties);
                    GoalLabelText = FormattingEngine.GetFormattedText(targetValue, measureFormatProperties);
                }

                //measureFormat string conversion only
                var measureFormat = new MeasureFormat
                {
                    FormatType = measureFormatProperties.FormatProperties.FormatType,
                    Unit = measureFormatProperties.FormatProperties.Unit
                };
              
                // The unit suffixes for actual and target are taken, and the larger value's suffix
                // is used for both. For example, actual 2,500,000 with "M" and target 800,000 with
                // "K" use "M", giving 2.5 and 0.8.
                minmaxMeasureFormat = FormattingEngine.ApplyFormatUnit(actualvalue, measureFormat);

                formattedActualValue = FormattingEngine.Output;
                percentageCalculation = FormattingEngine.ApplyFormatUnit(targetValue, measureFormat);
                formattedTargetValue = FormattingEngine.TargetOutput;

                //to arrive at min max measure format string
                minmaxMeasureFormat = actualvalue > targetValue ? minmaxMeasureFormat : percentageCalculation;

                formattedActualValue = TruncateNumber(actualvalue, minmaxMeasureFormat).Item2;
                formattedTargetValue = TruncateNumber(targetValue, minmaxMeasureFormat).Item2;

                // The larger and smaller scaled numbers drive the automatic range ends.
                var maxima = formattedActualValue > formattedTargetValue ? formattedActualValue : formattedTargetValue;
                var minima = formattedActualValue < formattedTargetValue ? formattedActualValue : formattedTargetValue;

                // With column binding, data columns supply the bounds in the same unit, and an
                // unbound side falls back to the automatic value.
                if (IsColumnBinding)
                {
                    double columnRangStartValue = 0;
                    double columnRangeEndValue = 0;

                    columnRangStartValue = TruncateNumber(gaugeValue.RangeStartValue, minmaxMeasureFormat).Item2;
                    columnRangeEndValue = TruncateNumber(gaugeValue.RangeEndValue, minmaxMeasureFormat).Item2;

                    // A negative actual starts the range at its floor, for example −3.4 gives −4.
                    // Otherwise the range starts at 0.
                    rangeStartValue = formattedActualValue < 0 ? Math.Floor(formattedActualValue) : 0;
                    rangeEndValue = maxima > 0 ? DataProcessor.GetEndRangeValue(maxima) : 0;


                    if (IsMaximumColumnBind && IsMinimumColumnBind)
                    {
                        // Two bound columns in the wrong order: the end is lowered by one and then
                        // lifted past the start below. A start of 50 and end of 40 give 39, then
                        // 51.
                        if (columnRangStartValue > columnRangeEndValue)
                        {
                            columnRangeEndValue = columnRangeEndValue - 1;
                        }
                    }
                    else if (IsMinimumColumnBind)
                    {
                        columnRangeEndValue = rangeEndValue;
                    }
                    else if (IsMaximumColumnBind)
                    {
                        columnRangStartValue = rangeStartValue;
                    }
                    rangeStartValue = columnRangStartValue;
                    rangeEndValue = columnRangeEndValue;

                    if (rangeEndValue <= rangeStartValue)
                    {
                        rangeEndValue = rangeStartValue + 1;
                    }
                }
                else
                {
                    //Automatic Minimum & Automatic Maximum
                    if (IsAutoMinimum && IsAutoMaximum)
                    {
                        // When the larger value is positive, the range starts at 0, or at the
                        // floor of a negative actual, and ends at the engine's end value for the
                        // maximum. When both values are zero or negative, the range mirrors that
                        // rule down to 0.
                        if (maxima > 0)
                        {

                            rangeStartValue = formattedActualValue < 0 ? Math.Floor(formattedActualValue) : 0;
                            rangeEndValue = DataProcessor.GetEndRangeValue(maxima);
                        }
                        else
                        {
                            rangeStartValue = DataProcessor.GetEndRangeValue(minima * -1) * -1;
                            rangeEndValue = 0;
                        }
                    }
                    //Automatic Minimum & Custom Maximum
                    else if (IsAutoMinimum && !IsAutoMaximum)
                    {
                        if (maxima > 0)
                        {
                            rangeStartValue = formattedActualValue < 0 ? Math.Floor(formattedActualValue) : 0;
                        }
                        else
                        {
                            rangeStartValue = DataProcessor.GetEndRangeValue(minima * -1) * -1;
                        }
                        // The custom maximum is scaled with the shared unit, so with "K" a
                        // CustomMaximum of 5000 becomes 5.
                        rangeEndValue = TruncateNumber(CustomMaximum, minmaxMeasureFormat).Item2;
                    }
                    //Custom Minimum & Auto Maximum
                    else if (!IsAutoMinimum && IsAutoMaximum)
                    {
                        rangeStartValue = TruncateNumber(CustomMinimum, minmaxMeasureFormat).Item2;
                        rangeEndValue = maxima > 0 ? DataProcessor.GetEndRangeValue(maxima) : 0;
                    }
                    //Custom Minimum && Custom Maximum
                    else
                    {
                        rangeStartValue = TruncateNumber(CustomMinimum, minmaxMeasureFormat).Item2;
                        rangeEndValue = TruncateNumber(CustomMaximum, minmaxMeasureFormat).Item2;
                    }
                }

                // An empty or inverted range gets a small width, so custom bounds of 10 and 10
                // give 10 to 10.1.
                if (rangeEndValue == rangeStartValue || rangeStartValue > rangeEndValue)
                {
                    rangeEndValue = rangeStartValue + 0.1;
                }

                #endregion

                // The scaled bounds are converted back to raw units for RangeStartValue and
                // RangeEndValue, which AdjustCustomRangeValues copies into the custom bounds. An
                // end of 3 with "M" stores 3,000,000.
                switch (minmaxMeasureFormat)
                {
                    case "":
                        this.RangeStartValue = rangeStartValue;
                        this.RangeEndValue = rangeEndValue;
                        break;
                    case "K":
                        this.RangeStartValue = rangeStartValue * 1000;
                        this.RangeEndValue = rangeEndValue * 1000;
                        break;
                    case "M":
                        this.RangeStartValue = rangeStartValue * 1000000;
                        this.RangeEndValue = rangeEndValue * 1000000;
                        break;
                    case "B":
                        this.RangeStartValue = rangeStartValue * 1000000000;
                        this.RangeEndValue = rangeEndValue * 1000000000;
                        break;
                    case "T":
                        this.RangeStartValue = rangeStartValue * 1000000000000;
                        this.RangeEndValue = rangeEndValue * 1000000000000;
                        break;
                }
                 
                 
                double targetVariance = variance;

                // Equal values get their own color. Otherwise actual at or above target is
                // favorable when higher is better, and below target is favorable when lower is
                // better.
                cssClassName = (actualvalue - targetValue == 0) ? "#FBCB43" : ((this.ValueDirection == ValueDirection.HigherValuesAreBetter && actualvalue >= targetValue) || (this.ValueDirection == ValueDirection.LowerValuesAreBetter && actualvalue < targetValue)) ? "#34B67A" : "#E57368";

                // The arrow always shows the sign of actual minus target, "▲" above and "▼" below,
                // with "●" when they are equal. Direction affects only the color chosen above.
                arrow = (actualvalue - targetValue == 0) ? "●" : (this.ValueDirection == ValueDirection.HigherValuesAreBetter && actualvalue - targetValue >= 0) ? "▲" : (this.ValueDirection == ValueDirection.HigherValuesAreBetter && actualvalue - targetValue < 0) ? "▼" : (this.ValueDirection == ValueDirection.LowerValuesAreBetter && actualvalue - targetValue > 0) ? "▲" : "▼";



                var varianceText = FormattingEngine.GetFormattedText(targetVariance, measureFormatProperties);

                // The percentage is |actual / target| × 100, rounded with banker's rounding, so
                // 62.5 gives 62. A zero target shows 100%. For example, actual 45 and target 60
                // give 75%.
                var percentageText = Convert.ToString((targetValue != 0) ? Math.Round((Math.Abs(actualvalue / targetValue) * 100)) : (100), CultureInfo.InvariantCulture) + "%";

                // The indicator combines the arrow, the formatted variance and the percentage in
                // parentheses, for example "▼", the formatted −15 and "(75%)".
                this._percentString = arrow + " " + varianceText + " (" + percentageText + ")";

                // The property names become the JSON keys that RenderGauges receives, so renaming
                // one changes what the page reads.
                object gaugeData = new
                {
                    Variance = varianceText,
                    Percentage = percentageText,

                    ActualValue = formattedActualValue,
                    ActualValueLabel = ValueLabelText,



                    RangeStart = rangeStartValue,
                    RangeEnd = rangeEndValue,

                    GoalValue = formattedTargetValue,
                    GoalValueLabel = GoalLabelText,
                    PercentDelta = minmaxMeasureFormat,
                    DataLabelFont = "",

                    ShowTarget = gaugeValue.HasTarget,
                    PercentageLabel = _percentString,
                    ValueDirection = this.ValueDirection,
                    Title = gaugeValue.Title,

                    RangeColor = RangeColor.ToString().Remove(1, 2),
                    CssClass = cssClassName,
                };


                return gaugeData;
            }
            return null;
        }

        /// <summary>
        /// Returns a unit suffix and the value scaled to it. The value is first rounded to two
        /// decimals, and a given format forces that unit while null picks one by magnitude.
        /// </summary>
        public static Tuple<string, double> TruncateNumber(double value, string format)
        {
            CultureInfo dataCultureInfo = CultureInfo.CurrentCulture;

            double result;

            double thousands = Math.Pow(10, 3);
            double lakhs = Math.Pow(10, 5);
            double millions = Math.Pow(10, 6);
            double billions = Math.Pow(10, 9);
            double crores = Math.Pow(10, 7);
            double trillions = Math.Pow(10, 12);

            var number1 = Math.Round(value, 2);

            // The en-IN culture also uses lakh (10^5) and crore (10^7) steps. For example, 250,000
            // gives ("L", 2.5) there but ("K", 250) elsewhere.
            if (dataCultureInfo.Name == "en-IN")
            {

                if (format != null)
                {
                    if (format == "K")
                    {
                        result = CalculateFraction(number1, thousands);
                        return Tuple.Create(format, result);
                    }
                    else if (format == "L")
                    {
                        result = CalculateFraction(number1, lakhs);
                        return Tuple.Create(format, result);
                    }
                    else if (format == "M")
                    {
                        result = CalculateFraction(number1, millions);
                        return Tuple.Create(format, result);
                    }
                    else if (format == "C")
                    {
                        result = CalculateFraction(number1, crores);
                        return Tuple.Create(format, result);
                    }
                    else if (format == "B")
                    {
                        result = CalculateFraction(number1, billions);
                        return Tuple.Create(format, result);
                    }
                    else if (format == "T")
                    {
                        result = CalculateFraction(number1, trillions);
                        return Tuple.Create(format, result);
                    }
                }
                else if (value < -1000)
                {
                    number1 = Math.Round(number1);

                    if ((number1 >= thousands && number1 < lakhs) || (number1 <= -1 * thousands && number1 > -1 * lakhs))
                    {
                        result = CalculateFraction(number1, thousands);
                        return Tuple.Create("K", result);
                    }
                    else if ((number1 >= lakhs && number1 < millions) || (number1 <= -1 * lakhs && number1 > -1 * millions))
                    {
                        result = CalculateFraction(number1, lakhs);
                        return Tuple.Create("L", result);
                    }
                    else if ((number1 >= millions && number1 < crores) || (number1 <= -1 * millions && number1 > -1 * crores))
                    {
                        result = CalculateFraction(number1, millions);
                        return Tuple.Create("M", result);
                    }
                    else if ((number1 >= crores && number1 < billions) || (number1 <= -1 * crores && number1 > -1 * billions))
                    {
                        result = CalculateFraction(number1, crores);
                        return Tuple.Create("C", result);
                    }
                    else if ((number1 >= billions && number1 < trillions) || (number1 <= -1 * billions && number1 > -1 * trillions))
                    {
                        result = CalculateFraction(number1, billions);
                        return Tuple.Create("B", result);
                    }
                    else if (number1 >= trillions || number1 <= -1 * trillions)
                    {
                        result = CalculateFraction(number1, trillions);
                        return Tuple.Create("T", result);
                    }
                }
                else
                {
                    if (number1 >= thousands && number1 < lakhs)
                    {
                        result = CalculateFraction(number1, thousands);
                        return Tuple.Create("K", result);
                    }
                    else if (number1 >= lakhs && number1 < millions)
                    {
                        result = CalculateFraction(number1, lakhs);
                        return Tuple.Create("L", result);
                    }
                    else if (number1 >= millions && number1 < crores)
                    {
                        result = CalculateFraction(number1, millions);
                        return Tuple.Create("M", result);
                    }
                    else if (number1 >= crores && number1 < billions)
                    {
                        result = CalculateFraction(number1, crores);
                        return Tuple.Create("C", result);
                    }
                    else if (number1 >= billions && number1 < trillions)
                    {
                        result = CalculateFraction(number1, billions);
                        return Tuple.Create("B", result);
                    }
                    else if (number1 >= trillions)
                    {
                        result = CalculateFraction(number1, trillions);
                        return Tuple.Create("T", result);
                    }
                }
            }
            else
            {
                // Outside en-IN only K, M, B and T are recognized. Any other format string,
                // including "", reaches the end and returns the rounded value.
                if (format != null)
                {
                    if (format == "K")
                    {
                        result = CalculateFraction(number1, thousands);
                        return Tuple.Create(format, result);
                    }
                    else if (format == "M")
                    {
                        result = CalculateFraction(number1, millions);
                        return Tuple.Create(format, result);
                    }
                    else if (format == "B")
                    {
                        result = CalculateFraction(number1, billions);
                        return Tuple.Create(format, result);
                    }
                    else if (format == "T")
                    {
                        result = CalculateFraction(number1, trillions);
                        return Tuple.Create(format, result);
                    }
                }
                else if (value < -1000)
                {
                    number1 = Math.Round(number1);
                    // Outside en-IN, −2,000,000 gives ("M", −2) and −1500 gives ("K", −1.5).
                    if ((number1 >= thousands && number1 < millions) || (number1 <= -1 * thousands && number1 > -1 * millions))
                    {
                        result = CalculateFraction(number1, thousands);
                        return Tuple.Create("K", result);
                    }
                    else if ((number1 >= millions && number1 < billions) || (number1 <= -1 * millions && number1 > -1 * billions))
                    {
                        result = CalculateFraction(number1, millions);
                        return Tuple.Create("M", result);
                    }
                    else if ((number1 >= billions && number1 < trillions) || (number1 <= -1 * billions && number1 > -1 * trillions))
                    {
                        result = CalculateFraction(number1, billions);
                        return Tuple.Create("B", result);
                    }
                    else if (number1 >= trillions || number1 <= -1 * trillions)
                    {
                        result = CalculateFraction(number1, trillions);
                        return Tuple.Create("T", result);
                    }
                }
                else
                {
                    // Outside en-IN, 2,345,678 gives ("M", 2.345678), and values below 1000 fall
                    // through unscaled.
                    if (number1 >= thousands && number1 < millions)
                    {
                        result = CalculateFraction(number1, thousands);
                        return Tuple.Create("K", result);
                    }
                    else if (number1 >= millions && number1 < billions)
                    {
                        result = CalculateFraction(number1, millions);
                        return Tuple.Create("M", result);
                    }
                    else if (number1 >= billions && number1 < trillions)
                    {
                        result = CalculateFraction(number1, billions);
                        return Tuple.Create("B", result);
                    }
                    else if (number1 >= trillions)
                    {
                        result = CalculateFraction(number1, trillions);
                        return Tuple.Create("T", result);
                    }
                }
            }
            // Values too small for any unit, or formats not recognized, come back with an empty
            // suffix and two-decimal rounding.
            result = number1;
            return Tuple.Create(string.Empty, result);
        }

        public static double CalculateFraction(double number, double divisor)
        {
            // Plain division. Every caller passes a fixed power of ten as the divisor.
            return number / divisor;
           
        }

        private void SetGaugeFrameType(CircularScales circularScale)
        {
            // Maps each frame to a start angle and sweep in degrees. The three-quarter circle
            // starts at 135 and sweeps 270, ending at 405, which is 45. Frames not listed leave
            // the scale's angles as they were.
            switch (GaugeFrameType)
            {
                case GaugeFrameType.ThreeQuaterCircle:
                    circularScale.StartAngle = 135;
                    circularScale.SweepAngle = 270;
                    break;
                case GaugeFrameType.HalfCircularClockWise:
                    circularScale.StartAngle = 180;
                    circularScale.SweepAngle = 180;
                    break;
                case GaugeFrameType.HalfCircularAntiClockWise:
                    circularScale.StartAngle = 360;
                    circularScale.SweepAngle = 180;
                    break;
                case GaugeFrameType.HalfCircularDown:
                    circularScale.StartAngle = 90;
                    circularScale.SweepAngle = 180;
                    break;
                case GaugeFrameType.HalfCircularUp:
                    circularScale.StartAngle = 270;
                    circularScale.SweepAngle = 180;
                    break;
                case GaugeFrameType.QuaterCircularRight:
                    circularScale.StartAngle = 270;
                    circularScale.SweepAngle = 90;
                    break;
                case GaugeFrameType.QuaterCircularLeftHorizontal:
                    circularScale.StartAngle = 180;
                    circularScale.SweepAngle = 90;
                    break;
            }
        }

        private static StringBuilder GetHtmlString(string bodyString, IEnumerable<string> jsFiles, Dictionary<string, string> cssFiles)
        {
            // Script tags come first, each under "scripts/", followed by style links built from
            // folder prefix plus file name.
            var scriptStyleContent = new StringBuilder();

            foreach (var jsFile in jsFiles)
            {
                scriptStyleContent.Append("<script src=\"scripts/" + jsFile + "\" type=\"text/javascript\"></script>");
            }

            foreach (var cssFile in cssFiles)
            {
                scriptStyleContent.Append("<link href=\"" + cssFile.Value + cssFile.Key + "\" rel=\"stylesheet\"></link>");
            }

            var htmlContent = new StringBuilder();
            // The fixed preamble opens the document and head. The references follow, then the head
            // is closed and the body is appended before the closing html tag.
            htmlContent.Append(BeforeHeadHtml);
            htmlContent.Append(scriptStyleContent);
            htmlContent.Append("</head>\n");

            htmlContent.Append(bodyString);
            htmlContent.Append("</html>");
            return htmlContent;
        }
        #endregion
        #endregion

        #region User Control Variables

        /// <summary>
        /// Start tag for the script used for rendering the gauge.
        /// </summary>
        private const string BeforeHeadHtml = "<!-- saved from url=(0014)about:internet -->\n<!DOCTYPE html>\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\n<head>\n<meta charset=\"utf-8\"/> \n<script>window.destroyAll = function(){try{ej.widget.destroyAll($('.e-js').off());}catch(e){} $(document.body).html('-'); CollectGarbage(); }; </script>";

       
        #endregion

        /// <summary>
        /// Row count above which a newly dropped series field prompts the large-data alert in
        /// ApplyExpression, so 21 rows prompt and 20 do not.
        /// </summary>
        private const int ThresholdValue = 20;
    }

  
}
