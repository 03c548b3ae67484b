/*
 * Exposes display strings as static read-only properties on ResourceWrapper. Each getter passes a
 * fixed key literal and CultureInfo.CurrentUICulture to SR.GetString and returns that call's
 * result unchanged. Nothing is cached, so every read makes a fresh call with whatever UI culture
 * is current on the calling thread at that moment. The getters share no state and do not call one
 * another, so they can be read in any order, any number of times.
 */
using System.Globalization;

namespace DashboardApplication.Localization
{
	public static partial class ResourceWrapper
	{
		/// <summary>
		/// In this trend-line group each key literal matches its property name character for
		/// character. That makes a key easy to find by searching for the property. The literal is
		/// still separate from the name, so renaming the property with a refactoring tool leaves
		/// the requested key unchanged.
		/// </summary>
		public static string PropertiesTrendLineLineStyleDot
		{
			get
			{
				// CurrentUICulture is read inside the getter, not stored in a field. If the
				// thread's UI culture changes at run time, the next read passes the new culture
				// with no reset step. A value a caller saved earlier keeps the text it got then.
				return SR.GetString("PropertiesTrendLineLineStyleDot", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// The line-style getters differ only in their key literal. The compiler does not check
		/// that literal against anything, so a mistyped key still builds; it just asks for a
		/// different key than intended.
		/// </summary>
		public static string PropertiesTrendLineLineStyleDotDash
		{
			get
			{
				return SR.GetString("PropertiesTrendLineLineStyleDotDash", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// Like its neighbours, this getter takes no arguments, so a caller cannot pick a culture
		/// per call. To get another culture's text, the thread's CurrentUICulture has to be changed
		/// before the read.
		/// </summary>
		public static string PropertiesTrendLineLineStyleLongDash
		{
			get
			{
				return SR.GetString("PropertiesTrendLineLineStyleLongDash", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesTrendLineLineStyleLongDashDotDot
		{
			get
			{
				return SR.GetString("PropertiesTrendLineLineStyleLongDashDotDot", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// Solid comes after the dashed styles here, but position in the class has no effect. Each
		/// property is looked up only by its own literal, so reordering these getters changes no
		/// behaviour.
		/// </summary>
		public static string PropertiesTrendLineLineStyleSolid
		{
			get
			{
				return SR.GetString("PropertiesTrendLineLineStyleSolid", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// The category-header getters follow the same shape. The shared PropertiesCategoryHeader
		/// prefix is only part of each key string and means nothing to the getter itself.
		/// </summary>
		public static string PropertiesCategoryHeaderBehavior
		{
			get
			{
				return SR.GetString("PropertiesCategoryHeaderBehavior", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesCategoryHeaderFilter
		{
			get
			{
				return SR.GetString("PropertiesCategoryHeaderFilter", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// Monochromatic and the three RangeMapping keys that follow are independent properties.
		/// Nothing groups High, Low and Middle as a set, so a caller that needs all three reads
		/// each one separately.
		/// </summary>
		public static string PropertiesCategoryHeaderMapColorSubtypeMonochromatic
		{
			get
			{
				return SR.GetString("PropertiesCategoryHeaderMapColorSubtypeMonochromatic", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesCategoryHeaderMapColorSubtypeRangeMappingHigh
		{
			get
			{
				return SR.GetString("PropertiesCategoryHeaderMapColorSubtypeRangeMappingHigh", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesCategoryHeaderMapColorSubtypeRangeMappingLow
		{
			get
			{
				return SR.GetString("PropertiesCategoryHeaderMapColorSubtypeRangeMappingLow", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesCategoryHeaderMapColorSubtypeRangeMappingMiddle
		{
			get
			{
				return SR.GetString("PropertiesCategoryHeaderMapColorSubtypeRangeMappingMiddle", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesCategoryHeaderRangeColorSettings
		{
			get
			{
				return SR.GetString("PropertiesCategoryHeaderRangeColorSettings", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// ShapeBuiltIn and ShapeFile ask for two distinct keys, each getting its own text for the
		/// current culture even where a caller shows them side by side.
		/// </summary>
		public static string PropertiesCategoryHeaderShapeBuiltIn
		{
			get
			{
				return SR.GetString("PropertiesCategoryHeaderShapeBuiltIn", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesCategoryHeaderShapeFile
		{
			get
			{
				return SR.GetString("PropertiesCategoryHeaderShapeFile", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// The Subtext properties use the PropertiesCategorySubtext prefix rather than
		/// PropertiesCategoryHeader. Each literal must keep its own prefix, because the getter
		/// passes the full string as written.
		/// </summary>
		public static string PropertiesCategorySubtextColor
		{
			get
			{
				return SR.GetString("PropertiesCategorySubtextColor", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesCategorySubtextCustom
		{
			get
			{
				return SR.GetString("PropertiesCategorySubtextCustom", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesCategorySubtextIgnoreFilterAction
		{
			get
			{
				return SR.GetString("PropertiesCategorySubtextIgnoreFilterAction", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// This key starts with DashboardDesigner while its neighbours start with Properties.
		/// Placement among the properties-window strings does not affect the lookup; only the
		/// literal passed to SR.GetString does.
		/// </summary>
		public static string DashboardDesignerFilterAction
		{
			get
			{
				return SR.GetString("DashboardDesignerFilterAction", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// ColorEditorHex and ColorPickerColorPalette are ordinary keyed getters like the rest.
		/// Their text depends only on the key and the UI culture current at the call.
		/// </summary>
		public static string ColorEditorHex
		{
			get
			{
				return SR.GetString("ColorEditorHex", CultureInfo.CurrentUICulture);
			}
		}
		public static string ColorPickerColorPalette
		{
			get
			{
				return SR.GetString("ColorPickerColorPalette", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// The text for "Comma" is requested like any other entry. A caller using it gets whatever
		/// that key yields for the current culture, not a character fixed in code.
		/// </summary>
		public static string Comma
		{
			get
			{
				return SR.GetString("Comma", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// CustomizeNullCustomText is a key like the others; its name describes the entry, and the
		/// getter treats it no differently.
		/// </summary>
		public static string CustomizeNullCustomText
		{
			get
			{
				return SR.GetString("CustomizeNullCustomText", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesCategorySubtextMakeItInteractive
		{
			get
			{
				return SR.GetString("PropertiesCategorySubtextMakeItInteractive", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// Copy these tooltip literals exactly as written rather than normalizing their casing. The
		/// Delete key spells ToolTip with a capital T while Add and Edit use Tooltip, and the
		/// getter passes each string unchanged.
		/// </summary>
		public static string PropertiesWindowButtonTooltipAddTrendLine
		{
			get
			{
				return SR.GetString("PropertiesWindowButtonTooltipAddTrendLine", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowButtonToolTipDeleteTrendLine
		{
			get
			{
				return SR.GetString("PropertiesWindowButtonToolTipDeleteTrendLine", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowButtonTooltipEditTrendLine
		{
			get
			{
				return SR.GetString("PropertiesWindowButtonTooltipEditTrendLine", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// The ButtonContent getters each ask for a separate key. Custom, CustomLegends and
		/// CustomRange share a prefix but are distinct strings, so editing one entry leaves the
		/// others' text as it was.
		/// </summary>
		public static string PropertiesWindowButtonContentCustom
		{
			get
			{
				return SR.GetString("PropertiesWindowButtonContentCustom", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowButtonContentCustomLegends
		{
			get
			{
				return SR.GetString("PropertiesWindowButtonContentCustomLegends", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowButtonContentCustomRange
		{
			get
			{
				return SR.GetString("PropertiesWindowButtonContentCustomRange", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// PlotAxis and PlotAxisSettings are two keys, one a prefix of the other. The getter passes
		/// the whole literal, so the longer key does not fall back to the shorter one in this code.
		/// </summary>
		public static string PropertiesWindowButtonContentPlotAxis
		{
			get
			{
				return SR.GetString("PropertiesWindowButtonContentPlotAxis", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowButtonContentPlotAxisSettings
		{
			get
			{
				return SR.GetString("PropertiesWindowButtonContentPlotAxisSettings", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowButtonContentSorting
		{
			get
			{
				return SR.GetString("PropertiesWindowButtonContentSorting", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// Delta and DeltaEdit are read independently. A caller that shows both makes two calls,
		/// and if the UI culture changes between them the two texts can come from different
		/// cultures.
		/// </summary>
		public static string PropertiesWindowButtonTextDelta
		{
			get
			{
				return SR.GetString("PropertiesWindowButtonTextDelta", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowButtonTextDeltaEdit
		{
			get
			{
				return SR.GetString("PropertiesWindowButtonTextDeltaEdit", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// The WidgetSettings key has no Properties prefix, yet this getter has the same form as
		/// the rest of the class.
		/// </summary>
		public static string WidgetSettings
		{
			get
			{
				return SR.GetString("WidgetSettings", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// The card header and title alignment getters, like all the others, take no parameters.
		/// Their result is fixed only by the key literal and the culture current when the getter
		/// runs.
		/// </summary>
		public static string PropertiesWindowCardHeader
		{
			get
			{
				return SR.GetString("PropertiesWindowCardHeader", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowCardTitleAlignment
		{
			get
			{
				return SR.GetString("PropertiesWindowCardTitleAlignment", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// The chart getters from here on use the PropertiesWindowChart prefix. This prefix appears
		/// only in the literals; the getter adds no prefix of its own, so the full key must always
		/// be written out.
		/// </summary>
		public static string PropertiesWindowChartAdornmentSuffix
		{
			get
			{
				return SR.GetString("PropertiesWindowChartAdornmentSuffix", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartAxis
		{
			get
			{
				return SR.GetString("PropertiesWindowChartAxis", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartDrilldown
		{
			get
			{
				return SR.GetString("PropertiesWindowChartDrilldown", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartPrimaryAxisLabelTrim
		{
			get
			{
				return SR.GetString("PropertiesWindowChartPrimaryAxisLabelTrim", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// PrimaryXAxis, PrimaryYAxis and SecondaryYAxis are separate keys. There is no
		/// PrimaryYAxisCustomText key; the Y-axis custom text below uses
		/// PropertiesWindowChartYAxisCustomText, so copy the literal rather than building it from a
		/// pattern.
		/// </summary>
		public static string PropertiesWindowChartPrimaryXAxis
		{
			get
			{
				return SR.GetString("PropertiesWindowChartPrimaryXAxis", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartPrimaryYAxis
		{
			get
			{
				return SR.GetString("PropertiesWindowChartPrimaryYAxis", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartSecondaryYAxis
		{
			get
			{
				return SR.GetString("PropertiesWindowChartSecondaryYAxis", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartSecondaryYAxisCustomText
		{
			get
			{
				return SR.GetString("PropertiesWindowChartSecondaryYAxisCustomText", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartYAxisCustomText
		{
			get
			{
				return SR.GetString("PropertiesWindowChartYAxisCustomText", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// The property name and its key both spell Coloumn. Callers bind to the property name and
		/// the getter requests the literal, so changing either spelling alone changes which of the
		/// two sides matches.
		/// </summary>
		public static string PropertiesWindowChartTypeStackedColoumn100
		{
			get
			{
				return SR.GetString("PropertiesWindowChartTypeStackedColoumn100", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartTypeStackedBar100
		{
			get
			{
				return SR.GetString("PropertiesWindowChartTypeStackedBar100", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartTypeStackedArea100
		{
			get
			{
				return SR.GetString("PropertiesWindowChartTypeStackedArea100", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// The single-series chart type names run from Area to Pyramid. A type can be added by
		/// adding a getter with its own literal, and no list or switch elsewhere in this class has
		/// to change.
		/// </summary>
		public static string PropertiesWindowChartTypeArea
		{
			get
			{
				return SR.GetString("PropertiesWindowChartTypeArea", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartTypeBar
		{
			get
			{
				return SR.GetString("PropertiesWindowChartTypeBar", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartTypeBubble
		{
			get
			{
				return SR.GetString("PropertiesWindowChartTypeBubble", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartTypeColumn
		{
			get
			{
				return SR.GetString("PropertiesWindowChartTypeColumn", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartTypeDoughnut
		{
			get
			{
				return SR.GetString("PropertiesWindowChartTypeDoughnut", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartTypeFunnel
		{
			get
			{
				return SR.GetString("PropertiesWindowChartTypeFunnel", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartTypeLine
		{
			get
			{
				return SR.GetString("PropertiesWindowChartTypeLine", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartTypePie
		{
			get
			{
				return SR.GetString("PropertiesWindowChartTypePie", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartTypePyramid
		{
			get
			{
				return SR.GetString("PropertiesWindowChartTypePyramid", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// The label and series palette getters are read on demand like the rest. Calling one
		/// repeatedly costs a lookup each time, because no result is kept between reads.
		/// </summary>
		public static string PropertiesWindowChartLabel
		{
			get
			{
				return SR.GetString("PropertiesWindowChartLabel", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartSeriesColorPalette
		{
			get
			{
				return SR.GetString("PropertiesWindowChartSeriesColorPalette", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// MouseTouchAction and MouseTouchLabel are separate keys even though they share most of
		/// their name. The getter matches the full string, not a prefix.
		/// </summary>
		public static string PropertiesWindowMouseTouchAction
		{
			get
			{
				return SR.GetString("PropertiesWindowMouseTouchAction", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowMouseTouchLabel
		{
			get
			{
				return SR.GetString("PropertiesWindowMouseTouchLabel", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// The Click, RightClick and DoubleClick texts each come from their own key. The
		/// ActionToolTip getters further down use different keys, so the short text and its tooltip
		/// can differ per culture.
		/// </summary>
		public static string PropertiesWindowClickText
		{
			get
			{
				return SR.GetString("PropertiesWindowClickText", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowRightClickText
		{
			get
			{
				return SR.GetString("PropertiesWindowRightClickText", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowDoubleClickText
		{
			get
			{
				return SR.GetString("PropertiesWindowDoubleClickText", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHyperLinkText
		{
			get
			{
				return SR.GetString("PropertiesWindowHyperLinkText", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// The MasterFilter, HyperLink and DrillDown text getters are further keyed entries. Each
		/// is independent of the Click getters above; the class ties no action to any text.
		/// </summary>
		public static string PropertiesWindowMasterFilterText
		{
			get
			{
				return SR.GetString("PropertiesWindowMasterFilterText", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowDrillDownText
		{
			get
			{
				return SR.GetString("PropertiesWindowDrillDownText", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowClickActionToolTip
		{
			get
			{
				return SR.GetString("PropertiesWindowClickActionToolTip", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowRightClickActionToolTip
		{
			get
			{
				return SR.GetString("PropertiesWindowRightClickActionToolTip", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowDoubleClickActionToolTip
		{
			get
			{
				return SR.GetString("PropertiesWindowDoubleClickActionToolTip", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// The Information getters keep their key spellings as written, including LoadonDemand with
		/// a lowercase o and StatePersistance. The literal and the property name must stay in step.
		/// </summary>
		public static string PropertiesWindowCustomRangeInformation
		{
			get
			{
				return SR.GetString("PropertiesWindowCustomRangeInformation", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowLoadonDemandInformation
		{
			get
			{
				return SR.GetString("PropertiesWindowLoadonDemandInformation", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowStatePersistanceInformation
		{
			get
			{
				return SR.GetString("PropertiesWindowStatePersistanceInformation", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartDefaultPalette
		{
			get
			{
				return SR.GetString("PropertiesWindowChartDefaultPalette", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// Hide, Trim and Wrap are three keys under the LabelIntersect name. Each getter returns
		/// only its own entry, and nothing here limits a caller to one of them.
		/// </summary>
		public static string PropertiesWindowChartLabelIntersectHide
		{
			get
			{
				return SR.GetString("PropertiesWindowChartLabelIntersectHide", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartLabelIntersectTrim
		{
			get
			{
				return SR.GetString("PropertiesWindowChartLabelIntersectTrim", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartLabelIntersectWrap
		{
			get
			{
				return SR.GetString("PropertiesWindowChartLabelIntersectWrap", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// SegmentWiseLabel and TotalWiseLabel are separate keys with no shared logic; each getter
		/// makes its own call with the culture current at that moment.
		/// </summary>
		public static string PropertiesWindowChartSegmentWiseLabel
		{
			get
			{
				return SR.GetString("PropertiesWindowChartSegmentWiseLabel", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartTotalWiseLabel
		{
			get
			{
				return SR.GetString("PropertiesWindowChartTotalWiseLabel", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// The Stacking getters are distinct from the Stacked*100 ones above. A caller wanting both
		/// the plain and the 100 variant of a stacked chart reads two different properties.
		/// </summary>
		public static string PropertiesWindowChartTypeScatter
		{
			get
			{
				return SR.GetString("PropertiesWindowChartTypeScatter", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartTypeSpline
		{
			get
			{
				return SR.GetString("PropertiesWindowChartTypeSpline", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartTypeSplineArea
		{
			get
			{
				return SR.GetString("PropertiesWindowChartTypeSplineArea", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartTypeStackingArea
		{
			get
			{
				return SR.GetString("PropertiesWindowChartTypeStackingArea", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartTypeStackingBar
		{
			get
			{
				return SR.GetString("PropertiesWindowChartTypeStackingBar", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowChartTypeStackingColumn
		{
			get
			{
				return SR.GetString("PropertiesWindowChartTypeStackingColumn", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// ColorScale and CustomColors have the same form as the other getters; what differs is
		/// only the key passed through.
		/// </summary>
		public static string PropertiesWindowColorScale
		{
			get
			{
				return SR.GetString("PropertiesWindowColorScale", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowCustomColors
		{
			get
			{
				return SR.GetString("PropertiesWindowCustomColors", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// ColumnGrandTotal and RowGrandTotal sit apart here, with navigator and data-label getters
		/// between them. Order has no effect, so they can be regrouped without changing results.
		/// </summary>
		public static string PropertiesWindowEnableColumnGrandTotal
		{
			get
			{
				return SR.GetString("PropertiesWindowEnableColumnGrandTotal", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowEnableNavigator
		{
			get
			{
				return SR.GetString("PropertiesWindowEnableNavigator", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowShowDataLabels
		{
			get
			{
				return SR.GetString("PropertiesWindowShowDataLabels", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowEnableRowGrandTotal
		{
			get
			{
				return SR.GetString("PropertiesWindowEnableRowGrandTotal", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowEqualColorMapping
		{
			get
			{
				return SR.GetString("PropertiesWindowEqualColorMapping", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowFilter
		{
			get
			{
				return SR.GetString("PropertiesWindowFilter", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// The HeaderText getters share the PropertiesWindowHeaderText prefix. ActualValue has
		/// Prefix, Foreground and TextAlignment variants, each its own key, so the three are
		/// localized separately.
		/// </summary>
		public static string PropertiesWindowHeaderTextActualValuePrefix
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextActualValuePrefix", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextActualValueForeground
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextActualValueForeground", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextActualValueTextAlignment
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextActualValueTextAlignment", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextAdditionalValueTextAlignment
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextAdditionalValueTextAlignment", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextPrimaryValueTextAlignment
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextPrimaryValueTextAlignment", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextSecondaryValueTextAlignment
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextSecondaryValueTextAlignment", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// AllowEnableMultipleSelection and the later EnableMultipleSelection are different
		/// literals, so they request different keys. Each must be kept distinct when either text is
		/// edited.
		/// </summary>
		public static string PropertiesWindowHeaderTextAllowEnableMultipleSelection
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextAllowEnableMultipleSelection", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextAllowFiltering
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextAllowFiltering", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextAllowPaging
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextAllowPaging", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextAppearance
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextAppearance", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextBasicSettings
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextBasicSettings", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextRangeSettings
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextRangeSettings", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextBubbleColor
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextBubbleColor", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextCategoryAxis
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextCategoryAxis", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextChartType
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextChartType", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextCheckBoxView
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextCheckBoxView", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextColumns
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextColumns", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextCustomLegendText
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextCustomLegendText", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextCustomRange
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextCustomRange", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextAlignment
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextAlignment", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// Auto, MaximumValue and MinimumValue all extend the CustomRange key name. Each is still
		/// read in full, and the getters do not check that a minimum and a maximum are both
		/// present.
		/// </summary>
		public static string PropertiesWindowHeaderTextCustomRangeAuto
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextCustomRangeAuto", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextCustomRangeMaximumValue
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextCustomRangeMaximumValue", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextCustomRangeMinimumValue
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextCustomRangeMinimumValue", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextDangerStroke
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextDangerStroke", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextDataLabel
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextDataLabel", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextEditLabel
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextEditLabel", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextEnableAnimation
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextEnableAnimation", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextEnableHorizontalLines
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextEnableHorizontalLines", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextEnableMultipleSelection
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextEnableMultipleSelection", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextEnableTrendLine
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextEnableTrendLine", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextEnableVerticalLines
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextEnableVerticalLines", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextFilter
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextFilter", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// This key begins with ContainerHeaderWindow, not PropertiesWindow. It is placed among the
		/// HeaderText getters, but only its literal decides what SR.GetString is asked for.
		/// </summary>
		public static string ContainerHeaderWindowHeaderText
		{
			get
			{
				return SR.GetString("ContainerHeaderWindowHeaderText", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextFilters
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextFilters", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextFitToDataColumn
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextFitToDataColumn", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// The four goal-pointer getters (Arrow, Rectangle, Trapezoid, Triangle) differ only in the
		/// key suffix. They are plain properties, not an enum mapping, so a new pointer type needs
		/// its own getter.
		/// </summary>
		public static string PropertiesWindowHeaderTextGoalPointerTypeArrow
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextGoalPointerTypeArrow", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextGoalPointerTypeRectangle
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextGoalPointerTypeRectangle", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextGoalPointerTypeTrapezoid
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextGoalPointerTypeTrapezoid", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextGoalPointerTypeTriangle
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextGoalPointerTypeTriangle", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextGridLine
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextGridLine", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextHighValueIsGood
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextHighValueIsGood", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextHorizontal
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextHorizontal", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextKpiColumns
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextKpiColumns", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextLabelOffset
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextLabelOffset", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// Above and Below are read separately. If the UI culture changes between reads, a caller
		/// that fills a list from both can end up with mixed languages.
		/// </summary>
		public static string PropertiesWindowHeaderTextLabelPlacementAbove
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextLabelPlacementAbove", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextLabelPlacementBelow
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextLabelPlacementBelow", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// Down and Up are two independent getters. Neither refers to the other, so they can be
		/// listed in either order without changing the returned text.
		/// </summary>
		public static string PropertiesWindowHeaderTextLegendPositionDown
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextLegendPositionDown", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextLegendPositionUp
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextLegendPositionUp", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// Listeners and MastersList each return their own keyed text. Like the other getters, they
		/// return what SR.GetString returns without changing it.
		/// </summary>
		public static string PropertiesWindowHeaderTextListeners
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextListeners", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextMastersList
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextMastersList", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextName
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextName", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// PercentOfDifference and PercentOfTarget differ only after the shared PercentOf part of
		/// the key, and each asks for its own entry.
		/// </summary>
		public static string PropertiesWindowHeaderTextPercentOfDifference
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextPercentOfDifference", CultureInfo.CurrentUICulture);
			}
		}
		public static string PropertiesWindowHeaderTextPercentOfTarget
		{
			get
			{
				return SR.GetString("PropertiesWindowHeaderTextPercentOfTarget", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// The EjDrillChartProperties getters use a prefix that none of the earlier keys share.
		/// Their getters have the same form and take the culture from the calling thread, like the
		/// rest.
		/// </summary>
		public static string EjDrillChartPropertiesDataLabelText
		{
			get
			{
				return SR.GetString("EjDrillChartPropertiesDataLabelText", CultureInfo.CurrentUICulture);
			}
		}
		/// <summary>
		/// ShowHeaderContent follows the same form: a fixed literal and the current UI culture are
		/// passed through, and the result is returned as is.
		/// </summary>
		public static string EjDrillChartPropertiesShowHeaderContent
		{
			get
			{
				return SR.GetString("EjDrillChartPropertiesShowHeaderContent", CultureInfo.CurrentUICulture);
			}
		}
		public static string EjDrillChartPropertiesAdornment
		{
			get
			{
				return SR.GetString("EjDrillChartPropertiesAdornment ", CultureInfo.CurrentUICulture);
			}
		}
	}
}
