/*
 * Exposes fixed user-interface text entries as read-only static string properties, grouped roughly
 * by area: chart axis and range settings, the publish window, table reconnection, the relational
 * schema designer and the relational split button. Each getter passes one string key literal and
 * CultureInfo.CurrentUICulture to SR.GetString and returns that call's result. The culture is read
 * again on every access rather than fixed when the class is first used. No field or cache is
 * declared here, so reads share no state and can happen in any order. The key literal, not the
 * property name, is what reaches SR.GetString.
 */
namespace DashboardApplication.Localization
{
    using System.Globalization;

    public static partial class ResourceWrapper
    {
          /// <summary>
          /// The key literal matches the property name character for character, as in most
          /// properties here, so a text search for either finds the other. Renaming the property
          /// without editing the literal keeps sending the old key, so existing translations still
          /// match.
          /// </summary>
          public static string EjDrillChartPropertiesPrimaryXAxisContent
        {
            get
            {
                // CurrentUICulture is per thread, so two threads with different UI cultures
                // reading this property at the same time each pass their own culture to the same
                // key.
                return SR.GetString("EjDrillChartPropertiesPrimaryXAxisContent", CultureInfo.CurrentUICulture);
            }
        }
    
        /// <summary>
        /// This key is separate from the X-axis key above, so each axis label can be given its own
        /// text per culture even though the two getters have the same shape.
        /// </summary>
        public static string EjDrillChartPropertiesPrimaryYAxisContent
        {
            get
            {
                // The culture is fetched on every get. If a thread's CurrentUICulture changes from
                // en-US to fr-FR between two reads, the first read passes en-US and the second
                // passes fr-FR. A caller that stored the first result keeps showing the older
                // text.
                return SR.GetString("EjDrillChartPropertiesPrimaryYAxisContent", CultureInfo.CurrentUICulture);
            }
        }
    
            /// <summary>
            /// There is only a get accessor, so callers cannot assign text here. The returned value
            /// can differ only through what SR.GetString gives for this key and culture.
            /// </summary>
            public static string EjRangeSliderPropertiesWindowOrientationText
        {
            get
            {
                return SR.GetString("EjRangeSliderPropertiesWindowOrientationText", CultureInfo.CurrentUICulture);
            }
        }
    
        /// <summary>
        /// This is the first of four image-related entries that run through ModeForImage, and each
        /// has its own key. Adding another image label means a new property with a new literal, not
        /// reusing one of these.
        /// </summary>
        public static string ImageToolBarSetImageContent
        {
            get
            {
                return SR.GetString("ImageToolBarSetImageContent", CultureInfo.CurrentUICulture);
            }
        }

        public static string BindDataTextBlockForImage
        {
            get
            {
                return SR.GetString("BindDataTextBlockForImage", CultureInfo.CurrentUICulture);
            }
        }

        public static string PathForImage
        {
            get
            {
                return SR.GetString("PathForImage", CultureInfo.CurrentUICulture);
            }
        }

        public static string ModeForImage
        {
            get
            {
                return SR.GetString("ModeForImage", CultureInfo.CurrentUICulture);
            }
        }
        
            /// <summary>
            /// Nothing in the class affects the key, so every read of this property sends the same
            /// literal. Results can differ between reads only through the culture argument or
            /// through what SR.GetString itself does.
            /// </summary>
            public static string MultipleSelectionToolBarCanvasControlsText
        {
            get
            {
                return SR.GetString("MultipleSelectionToolBarCanvasControlsText", CultureInfo.CurrentUICulture);
            }
        }
    
            /// <summary>
            /// This key differs from PropertyEnableGroupingBar further down, even though both names
            /// mention a grouping bar. Changing the text stored under one key leaves the other
            /// unchanged.
            /// </summary>
            public static string PivotGridPropertiesWindowEnableGroupingBarText
        {
            get
            {
                return SR.GetString("PivotGridPropertiesWindowEnableGroupingBarText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The plot-axis and custom-axis header keys are separate, so the two headers can be
        /// translated independently.
        /// </summary>
        public static string PropertiesWindowHeaderTextPlotAxisSettings
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextPlotAxisSettings", CultureInfo.CurrentUICulture);
            }
        }

        public static string PropertiesWindowHeaderTextCustomAxisSettings
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextCustomAxisSettings", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The min, max and interval labels that follow are three separate keys. A screen that
        /// shows all three makes three separate SR.GetString calls, one per property read.
        /// </summary>
        public static string CustomAxisSettingsTextMinValue
        {
            get
            {
                return SR.GetString("CustomAxisSettingsTextMinValue", CultureInfo.CurrentUICulture);
            }
        }

        public static string CustomAxisSettingsTextMaxValue
        {
            get
            {
                return SR.GetString("CustomAxisSettingsTextMaxValue", CultureInfo.CurrentUICulture);
            }
        }

        public static string CustomAxisSettingsTextIntervalValue
        {
            get
            {
                return SR.GetString("CustomAxisSettingsTextIntervalValue", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The reset label has its own key, separate from the min, max and interval labels around
        /// it.
        /// </summary>
        public static string CustomAxisSettingsTextReset
        {
            get
            {
                return SR.GetString("CustomAxisSettingsTextReset", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Five warning properties run from here through CustomAxisSettingsIntervalWarningText, and
        /// each sends its own key. Adding a new warning case means adding another property in the
        /// same pattern.
        /// </summary>
        public static string CustomAxisSettingsMinValueWarningText
        {
            get
            {
                return SR.GetString("CustomAxisSettingsMinValueWarningText", CultureInfo.CurrentUICulture);
            }
        }

        public static string CustomAxisSettingsMaxValueWarningText
        {
            get
            {
                return SR.GetString("CustomAxisSettingsMaxValueWarningText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// CustomAxisSettingsIntervalValueWarningText and CustomAxisSettingsIntervalWarningText
        /// send two different literals. They are two entries that can carry different text, not two
        /// names for one entry.
        /// </summary>
        public static string CustomAxisSettingsIntervalValueWarningText
        {
            get
            {
                return SR.GetString("CustomAxisSettingsIntervalValueWarningText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The range warning has its own key, apart from the min and max warnings above it. A
        /// message about the pair of values can therefore differ from the message about either
        /// value alone.
        /// </summary>
        public static string CustomAxisSettingsRangeValueWarningText
        {
            get
            {
                return SR.GetString("CustomAxisSettingsRangeValueWarningText", CultureInfo.CurrentUICulture);
            }
        }

        public static string CustomAxisSettingsIntervalWarningText
        {
            get
            {
                return SR.GetString("CustomAxisSettingsIntervalWarningText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The primary, secondary and plain value-axis headers come from three distinct keys: this
        /// one, PropertiesWindowHeaderTextSecondaryValueAxis and
        /// PropertiesWindowHeaderTextValueAxis.
        /// </summary>
        public static string PropertiesWindowHeaderTextPrimaryValueAxis
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextPrimaryValueAxis", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The range header, brush items, color, high, type, low, average, from and to entries each
        /// read their own key. Changing one range label's text does not touch the others.
        /// </summary>
        public static string PropertiesWindowHeaderTextRange
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextRange", CultureInfo.CurrentUICulture);
            }
        }

        public static string PropertiesWindowHeaderTextRangeBrushItems
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextRangeBrushItems", CultureInfo.CurrentUICulture);
            }
        }
        
        public static string PropertiesWindowHeaderTextRangeColor
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextRangeColor", CultureInfo.CurrentUICulture);
            }
        }
        
        /// <summary>
        /// High and low, here and at PropertiesWindowHeaderTextRangeLow, are separate keys. A
        /// culture can word them independently rather than deriving one from the other.
        /// </summary>
        public static string PropertiesWindowHeaderTextRangeHigh
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextRangeHigh", CultureInfo.CurrentUICulture);
            }
        }

        public static string PropertiesWindowHeaderTextRangeType
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextRangeType", CultureInfo.CurrentUICulture);
            }
        }
        
        public static string PropertiesWindowHeaderTextRangeLow
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextRangeLow", CultureInfo.CurrentUICulture);
            }
        }
        
        /// <summary>
        /// This average key differs from RelationalSplitButtonHeaderTextAverage further down. Two
        /// places that both show an average can carry different text.
        /// </summary>
        public static string PropertiesWindowHeaderTextRangeAverage
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextRangeAverage", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// From and To are read by two separate getters with no shared state, so a caller building
        /// a from-to pair reads both properties in any order.
        /// </summary>
        public static string PropertiesWindowHeaderTextRangeFrom
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextRangeFrom", CultureInfo.CurrentUICulture);
            }
        }
        
        public static string PropertiesWindowHeaderTextRangeTo
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextRangeTo", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The literal is passed exactly as written, so this key and the property name stay
        /// identical. Renaming one without the other splits them.
        /// </summary>
        public static string PropertiesWindowHeaderTextSafeStroke
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextSafeStroke", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The backward and forward scale-direction texts are separate keys, so each direction can
        /// be worded independently.
        /// </summary>
        public static string PropertiesWindowHeaderTextScaleDirectionBackward
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextScaleDirectionBackward", CultureInfo.CurrentUICulture);
            }
        }

        public static string PropertiesWindowHeaderTextScaleDirectionForward
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextScaleDirectionForward", CultureInfo.CurrentUICulture);
            }
        }
        
        /// <summary>
        /// The secondary value-axis header key is separate from the primary one above.
        /// </summary>
        public static string PropertiesWindowHeaderTextSecondaryValueAxis
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextSecondaryValueAxis", CultureInfo.CurrentUICulture);
            }
        }
        
        /// <summary>
        /// The second-value entry and its target and variance variants below are three keys with a
        /// shared prefix. Each getter sends its full literal, and none is built from the prefix at
        /// run time.
        /// </summary>
        public static string PropertiesWindowHeaderTextSecondValue
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextSecondValue", CultureInfo.CurrentUICulture);
            }
        }
        
        public static string PropertiesWindowHeaderTextSecondValueTarget
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextSecondValueTarget", CultureInfo.CurrentUICulture);
            }
        }

        public static string PropertiesWindowHeaderTextSecondValueVariance
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextSecondValueVariance", CultureInfo.CurrentUICulture);
            }
        }
        
       /// <summary>
       /// The leading-space difference on the declaration has no effect; this getter behaves like
       /// the others.
       /// </summary>
       public static string PropertiesWindowHeaderTextSelectTheImage
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextSelectTheImage", CultureInfo.CurrentUICulture);
            }
        }
        
        /// <summary>
        /// Series type, shape and shape id field headers each read their own key.
        /// </summary>
        public static string PropertiesWindowHeaderTextSeriesType
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextSeriesType", CultureInfo.CurrentUICulture);
            }
        }
        
        public static string PropertiesWindowHeaderTextShape
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextShape", CultureInfo.CurrentUICulture);
            }
        }
        
        public static string PropertiesWindowHeaderTextShapeIdField
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextShapeIdField", CultureInfo.CurrentUICulture);
            }
        }
        
        /// <summary>
        /// The four "Show" headers from here through ShowSubtitle each read a separate key, with
        /// nothing shared between them.
        /// </summary>
        public static string PropertiesWindowHeaderTextShowAdornmentInformation
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextShowAdornmentInformation", CultureInfo.CurrentUICulture);
            }
        }
        
        public static string PropertiesWindowHeaderTextShowIndicatorOnly
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextShowIndicatorOnly", CultureInfo.CurrentUICulture);
            }
        }
        
        public static string PropertiesWindowHeaderTextShowLegend
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextShowLegend", CultureInfo.CurrentUICulture);
            }
        }
        
        public static string PropertiesWindowHeaderTextShowMarker
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextShowMarker", CultureInfo.CurrentUICulture);
            }
        }

        public static string PropertiesWindowHeaderTextShowSubtitle
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextShowSubtitle", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// This getter takes no argument, so it returns the text for its one key in the current UI
        /// culture.
        /// </summary>
        public static string PropertiesWindowHeaderTextSingle
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextSingle", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The slider-type and sorting-order headers read separate keys.
        /// </summary>
        public static string PropertiesWindowHeaderTextSliderType
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextSliderType", CultureInfo.CurrentUICulture);
            }
        }
        
        public static string PropertiesWindowHeaderTextSortingOrder
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextSortingOrder", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// This key is separate from PropertiesWindowHeaderTextShowSubtitle, so the toggle label
        /// and the color label can differ.
        /// </summary>
        public static string PropertiesWindowHeaderTextSubtitleForeground
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextSubtitleForeground", CultureInfo.CurrentUICulture);
            }
        }
        
        /// <summary>
        /// This getter adds nothing to the returned string, so any spacing or punctuation after a
        /// prefix must come from the returned text itself or from the caller.
        /// </summary>
        public static string PropertiesWindowHeaderTextTargetValuePrefix
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextTargetValuePrefix", CultureInfo.CurrentUICulture);
            }
        }
        
        /// <summary>
        /// Center, Left, Right and Stretch alignment texts are four separate keys. A list built
        /// from them needs four property reads, and their order in the list is up to the caller.
        /// </summary>
        public static string PropertiesWindowHeaderTextTextAlignmentCenter
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextTextAlignmentCenter", CultureInfo.CurrentUICulture);
            }
        }
        
        public static string PropertiesWindowHeaderTextTextAlignmentLeft
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextTextAlignmentLeft", CultureInfo.CurrentUICulture);
            }
        }
        
        public static string PropertiesWindowHeaderTextTextAlignmentRight
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextTextAlignmentRight", CultureInfo.CurrentUICulture);
            }
        }

        public static string PropertiesWindowHeaderTextTextAlignmentStretch
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextTextAlignmentStretch", CultureInfo.CurrentUICulture);
            }
        }
        
        /// <summary>
        /// This entry has a single key. No other tick-position texts are declared in this file.
        /// </summary>
        public static string PropertiesWindowHeaderTextTickPositionCross
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextTickPositionCross", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The plain type header is a separate key from the series-type, slider-type, range-type
        /// and variation-type headers.
        /// </summary>
        public static string PropertiesWindowHeaderTextType
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextType", CultureInfo.CurrentUICulture);
            }
        }

        public static string PropertiesWindowHeaderTextValueAxis
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextValueAxis", CultureInfo.CurrentUICulture);
            }
        }
        
        /// <summary>
        /// The value-direction header and its two choices, HighIsGood and LowIsGood, are three
        /// keys. Each choice is read on its own rather than formatted from the header.
        /// </summary>
        public static string PropertiesWindowHeaderTextValueDirection
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextValueDirection", CultureInfo.CurrentUICulture);
            }
        }
        
        public static string PropertiesWindowHeaderTextValueDirectionHighIsGood
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextValueDirectionHighIsGood", CultureInfo.CurrentUICulture);
            }
        }
        
        public static string PropertiesWindowHeaderTextValueDirectionLowIsGood
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextValueDirectionLowIsGood", CultureInfo.CurrentUICulture);
            }
        }
        
        /// <summary>
        /// The variation-type header is separate from its choice labels, which are read below.
        /// </summary>
        public static string PropertiesWindowHeaderTextVariationType
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextVariationType", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// PropertiesWindowHeaderTextVariationTypeAbsolute and PropertiesWindowHeaderTextAbsolute
        /// are two different keys. They can hold different text even if they read alike in some
        /// cultures.
        /// </summary>
        public static string PropertiesWindowHeaderTextVariationTypeAbsolute
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextVariationTypeAbsolute", CultureInfo.CurrentUICulture);
            }
        }

        public static string PropertiesWindowHeaderTextAbsolute
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextAbsolute", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The percent label is its own key, separate from both absolute entries above.
        /// </summary>
        public static string PropertiesWindowHeaderTextPercent
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextPercent", CultureInfo.CurrentUICulture);
            }
        }

        public static string PropertiesWindowHeaderTextVertical
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextVertical", CultureInfo.CurrentUICulture);
            }
        }
      
        /// <summary>
        /// This actual-value key differs from RelationalSchemaDesignerColumnTextActualValue. The
        /// properties window and the schema designer can label the same idea differently.
        /// </summary>
        public static string PropertiesWindowHeaderTextActualValue
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextActualValue", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// This getter returns label text only. It takes no rotation value, so any angle shown
        /// beside it comes from elsewhere.
        /// </summary>
        public static string PropertiesWindowHeaderTextXAxisLabelRotation
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextXAxisLabelRotation", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The key matches the property name exactly; nothing is appended or formatted into it.
        /// </summary>
        public static string PropertiesWindowLink
        {
            get
            {
                return SR.GetString("PropertiesWindowLink", CultureInfo.CurrentUICulture);
            }
        }
    
        /// <summary>
        /// The range-color-type and scale-colors entries read separate keys.
        /// </summary>
        public static string PropertiesWindowRangeColorType
        {
            get
            {
                return SR.GetString("PropertiesWindowRangeColorType", CultureInfo.CurrentUICulture);
            }
        }

        public static string PropertiesWindowScaleColors
        {
            get
            {
                return SR.GetString("PropertiesWindowScaleColors", CultureInfo.CurrentUICulture);
            }
        }
    
        /// <summary>
        /// The trend-line header and its five detail labels, from LegendText through Series, are
        /// six separate keys read by independent getters.
        /// </summary>
        public static string PropertiesWindowTrendLine
        {
            get
            {
                return SR.GetString("PropertiesWindowTrendLine", CultureInfo.CurrentUICulture);
            }
        }
    
        public static string PropertiesWindowTrendLineLegendText
        {
            get
            {
                return SR.GetString("PropertiesWindowTrendLineLegendText", CultureInfo.CurrentUICulture);
            }
        }
    
        public static string PropertiesWindowTrendLineLineColor
        {
            get
            {
                return SR.GetString("PropertiesWindowTrendLineLineColor", CultureInfo.CurrentUICulture);
            }
        }
    
        public static string PropertiesWindowTrendLineLineType
        {
            get
            {
                return SR.GetString("PropertiesWindowTrendLineLineType", CultureInfo.CurrentUICulture);
            }
        }
    
        public static string PropertiesWindowTrendLineOrder
        {
            get
            {
                return SR.GetString("PropertiesWindowTrendLineOrder", CultureInfo.CurrentUICulture);
            }
        }
    
        public static string PropertiesWindowTrendLineSeries
        {
            get
            {
                return SR.GetString("PropertiesWindowTrendLineSeries", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// This key is distinct from PivotGridPropertiesWindowEnableGroupingBarText, so editing one
        /// entry's text does not change the other.
        /// </summary>
        public static string PropertyEnableGroupingBar
        {
            get
            {
                return SR.GetString("PropertyEnableGroupingBar", CultureInfo.CurrentUICulture);
            }
        }
        
        /// <summary>
        /// The hierarchy-filter and top-bottom-rank entries read separate keys.
        /// </summary>
        public static string PropertyWindowEnableHierarchyFilter
        {
            get
            {
                return SR.GetString("PropertyWindowEnableHierarchyFilter", CultureInfo.CurrentUICulture);
            }
        }
        
        public static string PropertyWindowTopBottomRank
        {
            get
            {
                return SR.GetString("PropertyWindowTopBottomRank", CultureInfo.CurrentUICulture);
            }
        }

        #region Publish window strings

        /// <summary>
        /// The publish-window region starts here. A region only groups code for editors and has no
        /// run-time effect, so moving a property in or out of it does not change which key is read.
        /// </summary>
        public static string PublishDashboardOverwrite
        {
            get
            {
                return SR.GetString("PublishDashboardOverwrite", CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The property name says "DataSource", but the literal passed is
        /// "PublishDatasourceOverwrite" with a lowercase "s". Renaming the property leaves that key
        /// unchanged, and it is the literal's spelling that reaches SR.GetString.
        /// </summary>
        public static string PublishDataSourceOverwrite
        {
            get
            {
                return SR.GetString("PublishDatasourceOverwrite", CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The widget-name header, server port, system radio content, overwrite and title entries
        /// that follow each send their own key.
        /// </summary>
        public static string PublishHeaderTextWidgetName
        {
            get
            {
                return SR.GetString("PublishHeaderTextWidgetName", CultureInfo.CurrentUICulture);
            }
        }

        public static string PublishServerPort
        {
            get
            {
                return SR.GetString("PublishServerPort", CultureInfo.CurrentUICulture);
            }
        }
        public static string PublishServerRadioContentSystem
        {
            get
            {
                return SR.GetString("PublishServerRadioContentSystem", CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// PublishDashboardOverwrite, PublishDataSourceOverwrite and PublishWidgetOverwrite are
        /// three separate keys, so each kind of item can have its own overwrite text.
        /// </summary>
        public static string PublishWidgetOverwrite
        {
            get
            {
                return SR.GetString("PublishWidgetOverwrite", CultureInfo.CurrentUICulture);
            }
        }
        public static string PublishWidgetTitle
        {
            get 
            { 
                return SR.GetString("PublishWidgetTitle", CultureInfo.CurrentUICulture); 
            }
        }

        /// <summary>
        /// The version-comment key is read like the others, with the culture fetched at the time of
        /// the read.
        /// </summary>
        public static string PublishWindowVersionComment
        {
            get
            {
                return SR.GetString("PublishWindowVersionComment", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// This getter returns text only and makes no access check itself. Whether the text is
        /// shown depends entirely on the caller.
        /// </summary>
        public static string PublishWindowAccessDeniedUpdateItem
        {
            get
            {
                return SR.GetString("PublishWindowAccessDeniedUpdateItem", CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The Next and Publish button texts are separate keys, so a window that switches its
        /// button between them reads a different property each time.
        /// </summary>
        public static string PublishWindowButtonContentNext
        {
            get
            {
                return SR.GetString("PublishWindowButtonContentNext", CultureInfo.CurrentUICulture);
            }
        }
        public static string PublishWindowButtonTextPublish
        {
            get
            {
                return SR.GetString("PublishWindowButtonTextPublish", CultureInfo.CurrentUICulture);
            }
        }
        public static string PublishWindowCategory
        {
            get 
            {
                return SR.GetString("PublishWindowCategory", CultureInfo.CurrentUICulture); 
            }
        }
        public static string PublishWindowDashboardName
        {
            get 
            {
                return SR.GetString("PublishWindowDashboardName", CultureInfo.CurrentUICulture); 
            }
        }
       
        /// <summary>
        /// The database entry reads its own key, separate from the server-name entries below.
        /// </summary>
        public static string PublishWindowDatabase
        {
            get
            {
                return SR.GetString("PublishWindowDatabase", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The data-source success message and PublishWindowSuccessfulMessage are two different
        /// keys. They can be worded differently for the two cases.
        /// </summary>
        public static string PublishWindowDataSourcePublishSuccessMessage
        {
            get 
            {
                return SR.GetString("PublishWindowDataSourcePublishSuccessMessage", CultureInfo.CurrentUICulture);
            }
        }
        public static string PublishWindowDescription
        {
            get 
            { 
                return SR.GetString("PublishWindowDescription", CultureInfo.CurrentUICulture); 
            }
        }
        /// <summary>
        /// Only the literal key is passed here; no credential value flows through this getter.
        /// </summary>
        public static string PublishWindowPassword
        {
            get 
            {
                return SR.GetString("PublishWindowPassword", CultureInfo.CurrentUICulture); 
            }
        }
       
        /// <summary>
        /// PublishWindowServerName and PublishWindowServerNameCaps are separate keys. This getter
        /// converts no case, so the Caps entry is its own text rather than an upper-cased copy of
        /// this one.
        /// </summary>
        public static string PublishWindowServerName
        {
            get 
            {
                return SR.GetString("PublishWindowServerName", CultureInfo.CurrentUICulture); 
            }
        }
        public static string PublishWindowServerNameCaps
        {
            get 
            { 
                return SR.GetString("PublishWindowServerNameCaps", CultureInfo.CurrentUICulture); 
            }
        }
        public static string PublishWindowSuccessfulMessage
        {
            get 
            {
                return SR.GetString("PublishWindowSuccessfulMessage", CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The title entry is read fresh on each access, so a window title set once keeps whatever
        /// culture was current at that moment.
        /// </summary>
        public static string PublishWindowTitle
        {
            get 
            {
                return SR.GetString("PublishWindowTitle", CultureInfo.CurrentUICulture); 
            }
        }
        public static string PublishWindowUserName
        {
            get 
            {
                return SR.GetString("PublishWindowUserName", CultureInfo.CurrentUICulture); 
            }
        }
        /// <summary>
        /// This is the last entry in the publish region; properties after the region end are not
        /// part of that grouping.
        /// </summary>
        public static string PublishWindowMovingDataSource
        {
            get
            {
                return SR.GetString("PublishWindowMovingDataSource", CultureInfo.CurrentUICulture);
            }
        }
        #endregion
        /// <summary>
        /// The key and the property name match exactly.
        /// </summary>
        public static string RangeNavigatorFilterWindowTitle
        {
            get
            {
                return SR.GetString("RangeNavigatorFilterWindowTitle", CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The raw-data label and the grouping toggle that follows are separate keys.
        /// </summary>
        public static string RawData
        {
            get
            {
                return SR.GetString("RawData", CultureInfo.CurrentUICulture);
            }
        }
        public static string EnableDataGrouping
        {
            get
            {
                return SR.GetString("EnableDataGrouping", CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// This and the two alert messages below are three separate keys, each read by its own
        /// getter.
        /// </summary>
        public static string RemoveAlertMessageForRawData
        {
            get
            {
                return SR.GetString("RemoveAlertMessageForRawData", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The literal keeps the property name's exact mixed casing, including the lowercase "for",
        /// "filter" and "in". Retyping it in different casing would send a different string.
        /// </summary>
        public static string AlertMessageforInitialfilterinRawDataMode
        {
            get
            {
                return SR.GetString("AlertMessageforInitialfilterinRawDataMode", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// This literal also matches its property name exactly, including the lowercase "filter".
        /// </summary>
        public static string AlertMessageforRawDataModeWithTopNInitialfilter
        {
            get
            {
                return SR.GetString("AlertMessageforRawDataModeWithTopNInitialfilter", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The key is "PropertiesWindowsData", with "Windows" in the plural, which differs from the
        /// "PropertiesWindow" prefix used by other keys here. It must be written exactly this way
        /// to stay the same key.
        /// </summary>
        public static string PropertiesWindowsData
        {
            get
            {
                return SR.GetString("PropertiesWindowsData", CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The rearrange-fields entry reads its own key.
        /// </summary>
        public static string RearrangeFields
        {
            get
            {
                return SR.GetString("RearrangeFields", CultureInfo.CurrentUICulture);
            }
        }
        #region Reconnect table methods
        /// <summary>
        /// The reconnect region starts here. Its three entries are independent getters with no
        /// required call order.
        /// </summary>
        public static string ReconnectSuggestion
        {
            get
            {
                return SR.GetString("ReconnectSuggestion", CultureInfo.CurrentUICulture);
            }
        }
        public static string ReconnectTableToDifferentType
        {
            get
            {
                return SR.GetString("ReconnectTableToDifferentType", CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// This key is separate from ReconnectTableToDifferentType, so the general message and the
        /// connection-specific message can differ.
        /// </summary>
        public static string ReconnectTableToOdbcAnsiSqlConnectionType
        {
            get
            {
                return SR.GetString("ReconnectTableToOdbcAnsiSqlConnectionType", CultureInfo.CurrentUICulture);
            }
        }

        #endregion

        #region Relational Schema Designer
        /// <summary>
        /// This key has no RelationalSchemaDesigner prefix, even though it sits in that region.
        /// Searching by prefix alone will not find it.
        /// </summary>
        public static string TableRelationAlert
        {
            get
            {
                return SR.GetString("TableRelationAlert", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The four calculation texts, for calculations, series, series row and values, are
        /// separate keys.
        /// </summary>
        public static string RelationalSchemaDesignerCalculationTextCalculations
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerCalculationTextCalculations", CultureInfo.CurrentUICulture);
            }
        }

        public static string RelationalSchemaDesignerCalculationTextSeries
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerCalculationTextSeries", CultureInfo.CurrentUICulture);
            }
        }

        public static string RelationalSchemaDesignerCalculationTextSeriesRow
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerCalculationTextSeriesRow", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// This values key is distinct from RelationalSchemaDesignerColumnTextValues and
        /// RelationalSchemaDesignerColumnTextValue.
        /// </summary>
        public static string RelationalSchemaDesignerCalculationTextValues
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerCalculationTextValues", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The actual, additional and sparkline value column texts each read their own key.
        /// </summary>
        public static string RelationalSchemaDesignerColumnTextActualValue
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerColumnTextActualValue", CultureInfo.CurrentUICulture);
            }
        }

        public static string RelationalSchemaDesignerColumnTextAdditionalValue
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerColumnTextAdditionalValue", CultureInfo.CurrentUICulture);
            }
        }

        public static string RelationalSchemaDesignerColumnTextSparklineValue
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerColumnTextSparklineValue", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Column and Columns, singular and plural, are two keys. Each grammatical form comes from
        /// its own entry rather than being built by adding a suffix.
        /// </summary>
        public static string RelationalSchemaDesignerColumnTextColumn
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerColumnTextColumn", CultureInfo.CurrentUICulture);
            }
        }

        public static string RelationalSchemaDesignerColumnTextColumns
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerColumnTextColumns", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The frequency column text is its own key.
        /// </summary>
        public static string RelationalSchemaDesignerColumnTextFrequency
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerColumnTextFrequency", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Value and Values are separate keys, and ValuePath below is a third. Each string is
        /// stored under its own entry rather than being derived from another.
        /// </summary>
        public static string RelationalSchemaDesignerColumnTextValue
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerColumnTextValue", CultureInfo.CurrentUICulture);
            }
        }

        public static string RelationalSchemaDesignerColumnTextValues
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerColumnTextValues", CultureInfo.CurrentUICulture);
            }
        }

        public static string RelationalSchemaDesignerColumnTextValuePath
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerColumnTextValuePath", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The remove-icon text and RelationalSchemaDesignerSettingsIconText are separate keys.
        /// </summary>
        public static string RelationalSchemaDesignerRemoveIconText
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerRemoveIconText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Row texts run from here through TreeFlatLevels with one key per entry and no shared
        /// state. A row area that lists several labels makes one SR.GetString call per label.
        /// </summary>
        public static string RelationalSchemaDesignerRowTextArgument
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerRowTextArgument", CultureInfo.CurrentUICulture);
            }
        }

        public static string RelationalSchemaDesignerRowTextDisplayValue
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerRowTextDisplayValue", CultureInfo.CurrentUICulture);
            }
        }

        public static string RelationalSchemaDesignerRowTextDrilldown
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerRowTextDrilldown", CultureInfo.CurrentUICulture);
            }
        }

        public static string RelationalSchemaDesignerRowTextGoal
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerRowTextGoal", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// This hidden-columns key uses the RowText prefix, although other column entries use the
        /// ColumnText prefix. The literal must be used as written.
        /// </summary>
        public static string RelationalSchemaDesignerRowTextHiddenColumns
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerRowTextHiddenColumns", CultureInfo.CurrentUICulture);
            }
        }

        public static string RelationalSchemaDesignerRowTextRows
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerRowTextRows", CultureInfo.CurrentUICulture);
            }
        }

        public static string RelationalSchemaDesignerRowTextShapeId
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerRowTextShapeId", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// This key is separate from InsertHyperlinkTargetValue, which follows it in the same
        /// region, so the two target-value texts can differ.
        /// </summary>
        public static string RelationalSchemaDesignerRowTextTargetValue
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerRowTextTargetValue", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// This key has no relational-schema prefix despite sitting in this region. It is looked up
        /// by the literal alone.
        /// </summary>
        public static string InsertHyperlinkTargetValue
        {
            get
            {
                return SR.GetString("InsertHyperlinkTargetValue", CultureInfo.CurrentUICulture);
            }
        }

        public static string RelationalSchemaDesignerRowTextText
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerRowTextText", CultureInfo.CurrentUICulture);
            }
        }

        public static string RelationalSchemaDesignerRowTextTreeFlatLevels
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerRowTextTreeFlatLevels", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The secondary column value key is distinct from RelationalSchemaDesignerColumnTextValue.
        /// </summary>
        public static string RelationalSchemaDesignerSecondaryColumnTextValue
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerSecondaryColumnTextValue", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// This is the last entry in the schema-designer region.
        /// </summary>
        public static string RelationalSchemaDesignerSettingsIconText
        {
            get
            {
                return SR.GetString("RelationalSchemaDesignerSettingsIconText", CultureInfo.CurrentUICulture);
            }
        }

        #endregion

        #region Relational SplitButton
        /// <summary>
        /// The split-button region starts here, and each menu header below reads its own key.
        /// </summary>
        public static string RelationalSplitButtonHeaderTextAllowFiltering
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextAllowFiltering", CultureInfo.CurrentUICulture);
            }
        }

        public static string RelationalSplitButtonHeaderTextAnchor
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextAnchor", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Anchor and AnchorRelative are separate keys, so the relative form does not reuse the
        /// anchor text.
        /// </summary>
        public static string RelationalSplitButtonHeaderTextAnchorRelative
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextAnchorRelative", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// This average header differs from PropertiesWindowHeaderTextRangeAverage, so the two
        /// screens can word it differently.
        /// </summary>
        public static string RelationalSplitButtonHeaderTextAverage
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextAverage", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The clear-menu, clear-relative-date and clear-sorting headers are three keys. They share
        /// no text unless the stored entries do.
        /// </summary>
        public static string RelationalSplitButtonHeaderTextClearMenu
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextClearMenu", CultureInfo.CurrentUICulture);
            }
        }

        public static string RelationalSplitButtonHeaderTextClearRelativeDate
        {
            get 
            { 
                return SR.GetString("RelationalSplitButtonHeaderTextClearRelativeDate", CultureInfo.CurrentUICulture);
            }
        }

        public static string RelationalSplitButtonHeaderTextClearSorting
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextClearSorting", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The count header reads its own key, separate from the average header above.
        /// </summary>
        public static string RelationalSplitButtonHeaderTextCount
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextCount", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The null-value header's key matches the property name exactly.
        /// </summary>
        public static string RelationalSplitButtonHeaderTextCustomizeNullValues
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextCustomizeNullValues", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// DateFormat, Date and DateHour are three keys. The hour entry is its own text rather than
        /// being formed from the date entry.
        /// </summary>
        public static string RelationalSplitButtonHeaderTextDateFormat
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextDateFormat", CultureInfo.CurrentUICulture);
            }
        }

        public static string RelationalSplitButtonHeaderTextDate
        {
            get
            {
                return SR.GetString("RelationalSplitButtonHeaderTextDate", CultureInfo.CurrentUICulture);
            }
        }

        
        public static string RelationalSplitButtonHeaderTextDateHour
        {
            get
            {
                 // Like every getter in this class, this one reads CurrentUICulture at call time
                 // and passes it along with the key.
                 return SR.GetString("RelationalSplitButtonHeaderTextDateHour", CultureInfo.CurrentUICulture);
            }
        }
        #endregion
    }
}
