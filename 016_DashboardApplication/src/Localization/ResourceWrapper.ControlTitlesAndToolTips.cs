namespace DashboardApplication.Localization
{
    using System.Globalization;

    /// <summary>
    /// An Wrapper class used for the Resource manager to return the fields for the corresponding key.
    /// </summary>
    public static partial class ResourceWrapper
    {
        /// <summary>
        /// Gets the field corresponding to the ExpressionFieldInvalidFloatDataAlertMessage language resource
        /// </summary>
        public static string ExpressionFieldInvalidFloatDataAlertMessage
        {
            // The key passed to SR.GetString is a string literal that is kept apart from the
            // property name. Renaming the property does not rename the resource entry. The literal
            // must still match the entry name in the resource files exactly.
            get
            {
                // Each get repeats the lookup and reads CurrentUICulture at the moment of the
                // call, so nothing is cached here. A caller that reads the property again after
                // the UI culture changes gets the text for the new language. A caller that stores
                // the string keeps the old language.
                return SR.GetString("ExpressionFieldInvalidFloatDataAlertMessage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the AxisElementBoxExpressionAlertMessage language resource
        /// </summary>
        public static string AxisElementBoxExpressionAlertMessage
        {
            get
            {
                // This alert, and the measure and date alerts below it, are three separate keys,
                // so each language can word them differently. Keep all three in the resource files
                // together.
                return SR.GetString("AxisElementBoxExpressionAlertMessage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the AxisElementBoxMeasureAlertMessage language resource
        /// </summary>
        public static string AxisElementBoxMeasureAlertMessage
        {
            get
            {
                return SR.GetString("AxisElementBoxMeasureAlertMessage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the AxisElementBoxDateAlertMessage language resource
        /// </summary>
        public static string AxisElementBoxDateAlertMessage
        {
            get
            {
                // This culture argument is passed explicitly rather than left to a default. That
                // makes the chosen language follow CurrentUICulture, which is the display
                // language, not CurrentCulture, which governs number and date formatting.
                return SR.GetString("AxisElementBoxDateAlertMessage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the BrowseButton language resource
        /// </summary>
        public static string BrowseButton
        {
            get
            {
                return SR.GetString("BrowseButton", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ButtonContentUpdate language resource
        /// </summary>
        public static string ButtonContentUpdate
        {
            get
            {
                return SR.GetString("ButtonContentUpdate", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Gets the field corresponding to the ButtonContentSave language resource
        /// </summary>
        public static string ButtonContentSave
        {
            get
            {
                return SR.GetString("ButtonContentSave", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the CalculationRemove language resource
        /// </summary>
        public static string CalculationRemove
        {
            get
            {
                return SR.GetString("CalculationRemove", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the CancelButton language resource
        /// </summary>
        public static string CancelButton
        {
            get
            {
                return SR.GetString("CancelButton", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ChartDefaultFontFamily language resource
        /// </summary>
        public static string ChartDefaultFontFamily
        {
            get
            {
                // A font family name is looked up per language here. Different display languages
                // can therefore use different default chart fonts. The value is a font name rather
                // than display text, so translators must keep it a valid family name.
                return SR.GetString("ChartDefaultFontFamily", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ChartPopupTextContentAxisType language resource
        /// </summary>
        public static string ChartPopupTextContentAxisType
        {
            get
            {
                return SR.GetString("ChartPopupTextContentAxisType", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ChartXAxisNameOnlyColumnElements language resource
        /// </summary>
        public static string ChartXAxisNameOnlyColumnElements
        {
            get
            {
                return SR.GetString("ChartXAxisNameOnlyColumnElements", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ChartPropertiesAxisLabelFormatting language resource
        /// </summary>
        public static string ChartPropertiesAxisLabelFormatting
        {
            get
            {
                return SR.GetString("ChartPropertiesAxisLabelFormatting", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ChartPropertiesAxisLabelFormattingText language resource
        /// </summary>
        public static string ChartPropertiesAxisLabelFormattingText
        {
            get
            {
                return SR.GetString("ChartPropertiesAxisLabelFormattingText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ChartPropertiesTrendLineLineTypeExponential language resource
        /// </summary>
        public static string ChartPropertiesTrendLineLineTypeExponential
        {
            get
            {
                // The five trend line type captions are looked up one key each. Adding a line type
                // needs its own key in every resource file as well as a new property here.
                return SR.GetString("ChartPropertiesTrendLineLineTypeExponential", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ChartPropertiesTrendLineLineTypeLinear language resource
        /// </summary>
        public static string ChartPropertiesTrendLineLineTypeLinear
        {
            get
            {
                return SR.GetString("ChartPropertiesTrendLineLineTypeLinear", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ChartPropertiesTrendLineLineTypeLogarithmic language resource
        /// </summary>
        public static string ChartPropertiesTrendLineLineTypeLogarithmic
        {
            get
            {
                return SR.GetString("ChartPropertiesTrendLineLineTypeLogarithmic", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ChartPropertiesTrendLineLineTypePolynomial language resource
        /// </summary>
        public static string ChartPropertiesTrendLineLineTypePolynomial
        {
            get
            {
                return SR.GetString("ChartPropertiesTrendLineLineTypePolynomial", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ChartPropertiesTrendLineLineTypePower language resource
        /// </summary>
        public static string ChartPropertiesTrendLineLineTypePower
        {
            get
            {
                return SR.GetString("ChartPropertiesTrendLineLineTypePower", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ChooseButton language resource
        /// </summary>
        public static string ChooseButton
        {
            get
            {
                return SR.GetString("ChooseButton", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the CloseButton language resource
        /// </summary>
        public static string CloseButton
        {
            get
            {
                return SR.GetString("CloseButton", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the CommentingOptionEnableComment language resource
        /// </summary>
        public static string CommentingOptionEnableComment
        {
            get
            {
                return SR.GetString("CommentingOptionEnableComment", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the EnablevirtualScrollbarOption language resource
        /// </summary>
        public static string EnablevirtualScrollbarOption
        {
            get
            {
                // The key is written with a lowercase "v" after "Enable". The literal must keep
                // that exact spelling to match the resource entry.
                return SR.GetString("EnablevirtualScrollbarOption", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ConnectionStatusFilesReadingWorkbook language resource
        /// </summary>
        public static string ConnectionStatusFilesReadingWorkbook
        {
            get
            {
                return SR.GetString("ConnectionStatusFilesReadingWorkbook", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ConnectionStatusFilesReadingWorkbookCount language resource
        /// </summary>
        public static string ConnectionStatusFilesReadingWorkbookCount
        {
            get
            {
                // Every language must provide this entry with the same meaning as the non-Count
                // workbook status above. The two are separate keys, and one cannot stand in for
                // the other.
                return SR.GetString("ConnectionStatusFilesReadingWorkbookCount", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ConnectionStatusServerFetchPrimaryAndForeignKeyInfo language resource
        /// </summary>
        public static string ConnectionStatusServerFetchPrimaryAndForeignKeyInfo
        {
            get
            {
                // Each server fetch stage has its own status key. A new stage needs a matching
                // property and a matching entry in every language.
                return SR.GetString("ConnectionStatusServerFetchPrimaryAndForeignKeyInfo", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ConnectionStatusServerFetchSchemaInfo language resource
        /// </summary>
        public static string ConnectionStatusServerFetchSchemaInfo
        {
            get
            {
                return SR.GetString("ConnectionStatusServerFetchSchemaInfo", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ConnectionStatusServerFetchTableAndItsColumn language resource
        /// </summary>
        public static string ConnectionStatusServerFetchTableAndItsColumn
        {
            get
            {
                return SR.GetString("ConnectionStatusServerFetchTableAndItsColumn", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ConnectionStatusServerFetchViewsAndItsColumn language resource
        /// </summary>
        public static string ConnectionStatusServerFetchViewsAndItsColumn
        {
            get
            {
                return SR.GetString("ConnectionStatusServerFetchViewsAndItsColumn", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContainerPropertiesExportCsv language resource
        /// </summary>
        public static string ContainerPropertiesExportCsv
        {
            get
            {
                return SR.GetString("ContainerPropertiesExportCsv", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContainerPropertiesExportExcel language resource
        /// </summary>
        public static string ContainerPropertiesExportExcel
        {
            get
            {
                return SR.GetString("ContainerPropertiesExportExcel", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContainerPropertiesExportPPT language resource
        /// </summary>
        public static string ContainerPropertiesExportPPT
        {
            get
            {
                // The caption and its tooltip, in the next property, come from two keys. They can
                // fall out of step if only one is edited.
                return SR.GetString("ContainerPropertiesExportPPT", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContainerPropertiesExportPPTToolTip language resource
        /// </summary>
        public static string ContainerPropertiesExportPPTToolTip
        {
            get
            {
                return SR.GetString("ContainerPropertiesExportPPTToolTip", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContainerPropertiesViewData language resource
        /// </summary>
        public static string ContainerPropertiesViewData
        {
            get
            {
                return SR.GetString("ContainerPropertiesViewData", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContainerPropertiesExportImage language resource
        /// </summary>
        public static string ContainerPropertiesExportImage
        {
            get
            {
                return SR.GetString("ContainerPropertiesExportImage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContainerPropertiesExportPdf language resource
        /// </summary>
        public static string ContainerPropertiesExportPdf
        {
            get
            {
                return SR.GetString("ContainerPropertiesExportPdf", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContainerPropertiesHeaderTextAlignment language resource
        /// </summary>
        public static string ContainerPropertiesHeaderTextAlignment
        {
            get
            {
                return SR.GetString("ContainerPropertiesHeaderTextAlignment", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContainerPropertiesHeaderTextAlignmentCenter language resource
        /// </summary>
        public static string ContainerPropertiesHeaderTextAlignmentCenter
        {
            get
            {
                // The Center, Left and Right alignment captions each come from their own key,
                // independent of the heading key above them.
                return SR.GetString("ContainerPropertiesHeaderTextAlignmentCenter", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContainerPropertiesHeaderTextAlignmentLeft language resource
        /// </summary>
        public static string ContainerPropertiesHeaderTextAlignmentLeft
        {
            get
            {
                return SR.GetString("ContainerPropertiesHeaderTextAlignmentLeft", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContainerPropertiesHeaderTextAlignmentRight language resource
        /// </summary>
        public static string ContainerPropertiesHeaderTextAlignmentRight
        {
            get
            {
                return SR.GetString("ContainerPropertiesHeaderTextAlignmentRight", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContainerPropertiesHeaderTextCornerRadius language resource
        /// </summary>
        public static string ContainerPropertiesHeaderTextCornerRadius
        {
            get
            {
                return SR.GetString("ContainerPropertiesHeaderTextCornerRadius", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContainerPropertiesHeaderTextEnableDescription language resource
        /// </summary>
        public static string ContainerPropertiesHeaderTextEnableDescription
        {
            get
            {
                return SR.GetString("ContainerPropertiesHeaderTextEnableDescription", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContainerPropertiesHeaderTextHeaderForeground language resource
        /// </summary>
        public static string ContainerPropertiesHeaderTextHeaderForeground
        {
            get
            {
                return SR.GetString("ContainerPropertiesHeaderTextHeaderForeground", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContainerPropertiesHeaderTextHighlightAvailableDate language resource
        /// </summary>
        public static string ContainerPropertiesHeaderTextHighlightAvailableDate
        {
            get
            {
                return SR.GetString("ContainerPropertiesHeaderTextHighlightAvailableDate", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContainerPropertiesHeaderTextSelectionType language resource
        /// </summary>
        public static string ContainerPropertiesHeaderTextSelectionType
        {
            get
            {
                return SR.GetString("ContainerPropertiesHeaderTextSelectionType", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContainerPropertiesHeaderTextShowBorder language resource
        /// </summary>
        public static string ContainerPropertiesHeaderTextShowBorder
        {
            get
            {
                return SR.GetString("ContainerPropertiesHeaderTextShowBorder", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContainerPropertiesHeaderTextShowCustomDatePicker language resource
        /// </summary>
        public static string ContainerPropertiesHeaderTextShowCustomDatePicker
        {
            get
            {
                return SR.GetString("ContainerPropertiesHeaderTextShowCustomDatePicker", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContainerPropertiesHeaderTextShowHeader language resource
        /// </summary>
        public static string ContainerPropertiesHeaderTextShowHeader
        {
            get
            {
                return SR.GetString("ContainerPropertiesHeaderTextShowHeader", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContainerPropertiesHeaderTextLimitDates language resource
        /// </summary>
        public static string ContainerPropertiesHeaderTextLimitDates
        {
            get
            {
                return SR.GetString("ContainerPropertiesHeaderTextLimitDates", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContainerPropertiesHeaderTextActAsComboBox language resource
        /// </summary>
        public static string ContainerPropertiesHeaderTextActAsComboBox
        {
            get
            {
                return SR.GetString("ContainerPropertiesHeaderTextActAsComboBox", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContainerPropertiesShowMaximize language resource
        /// </summary>
        public static string ContainerPropertiesShowMaximize
        {
            get
            {
                return SR.GetString("ContainerPropertiesShowMaximize", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContainerPropertiesWindowHeaderAppearance language resource
        /// </summary>
        public static string ContainerPropertiesWindowHeaderAppearance
        {
            get
            {
                return SR.GetString("ContainerPropertiesWindowHeaderAppearance", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContextMenuChangeColumnType language resource
        /// </summary>
        public static string ContextMenuChangeColumnType
        {
            get
            {
                // Context menu captions are read on each access. A menu built once keeps the
                // language that was current when it was built.
                return SR.GetString("ContextMenuChangeColumnType", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContextMenuItemCopy language resource
        /// </summary>
        public static string ContextMenuItemCopy
        {
            get
            {
                return SR.GetString("ContextMenuItemCopy", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContextMenuItemCut language resource
        /// </summary>
        public static string ContextMenuItemCut
        {
            get
            {
                return SR.GetString("ContextMenuItemCut", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContextMenuItemOpen language resource
        /// </summary>
        public static string ContextMenuItemOpen
        {
            get
            {
                return SR.GetString("ContextMenuItemOpen", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the CopyToClipBoard language resource
        /// </summary>
        public static string CopyToClipBoard
        {
            get
            {
                return SR.GetString("CopyToClipBoard", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ContextMenuItemPaste language resource
        /// </summary>
        public static string ContextMenuItemPaste
        {
            get
            {
                return SR.GetString("ContextMenuItemPaste", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the DashboardEjCardErrorMessageInjectingProperty language resource
        /// </summary>
        public static string DashboardEjCardErrorMessageInjectingProperty
        {
            get
            {
                // This error text is resolved in the display language like any other caption, so
                // it is localized when shown to the user.
                return SR.GetString("DashboardEjCardErrorMessageInjectingProperty", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the DashboardEjTreeMapErrorMessage language resource
        /// </summary>
        public static string DashboardEjTreeMapErrorMessage
        {
            get
            {
                return SR.GetString("DashboardEjTreeMapErrorMessage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlCardVariationType language resource
        /// </summary>
        public static string ControlCardVariationType
        {
            get
            {
                return SR.GetString("ControlCardVariationType", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlCheckBoxSelectAll language resource
        /// </summary>
        public static string ControlCheckBoxSelectAll
        {
            get
            {
                return SR.GetString("ControlCheckBoxSelectAll", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlDataRequirementCard language resource
        /// </summary>
        public static string ControlDataRequirementCard
        {
            get
            {
                // Each widget type has its own data requirement key. A new widget type needs a
                // matching entry in every resource file.
                return SR.GetString("ControlDataRequirementCard", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlDataRequirementCharts language resource
        /// </summary>
        public static string ControlDataRequirementCharts
        {
            get
            {
                return SR.GetString("ControlDataRequirementCharts", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlDataRequirementComboChart language resource
        /// </summary>
        public static string ControlDataRequirementComboChart
        {
            get
            {
                return SR.GetString("ControlDataRequirementComboChart", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlDataRequirementFilters language resource
        /// </summary>
        public static string ControlDataRequirementFilters
        {
            get
            {
                return SR.GetString("ControlDataRequirementFilters", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlDataRequirementFilterPanel language resource
        /// </summary>
        public static string ControlDataRequirementFilterPanel
        {
            get
            {
                return SR.GetString("ControlDataRequirementFilterPanel", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlDataRequirementGauge language resource
        /// </summary>
        public static string ControlDataRequirementGauge
        {
            get
            {
                return SR.GetString("ControlDataRequirementGauge", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlDataRequirementGrid language resource
        /// </summary>
        public static string ControlDataRequirementGrid
        {
            get
            {
                return SR.GetString("ControlDataRequirementGrid", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlDataRequirementImage language resource
        /// </summary>
        public static string ControlDataRequirementImage
        {
            get
            {
                return SR.GetString("ControlDataRequirementImage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlDataRequirementLabel language resource
        /// </summary>
        public static string ControlDataRequirementLabel
        {
            get
            {
                return SR.GetString("ControlDataRequirementLabel", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlDataRequirementMap language resource
        /// </summary>
        public static string ControlDataRequirementMap
        {
            get
            {
                return SR.GetString("ControlDataRequirementMap", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlDataRequirementPivotGrid language resource
        /// </summary>
        public static string ControlDataRequirementPivotGrid
        {
            get
            {
                return SR.GetString("ControlDataRequirementPivotGrid", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlDataRequirementRangeNavigator language resource
        /// </summary>
        public static string ControlDataRequirementRangeNavigator
        {
            get
            {
                return SR.GetString("ControlDataRequirementRangeNavigator", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlDataRequirementTreeMap language resource
        /// </summary>
        public static string ControlDataRequirementTreeMap
        {
            get
            {
                return SR.GetString("ControlDataRequirementTreeMap", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlDesignerDataSourceNotAdded language resource
        /// </summary>
        public static string ControlDesignerDataSourceNotAdded
        {
            get
            {
                return SR.GetString("ControlDesignerDataSourceNotAdded", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlDesignerWidget language resource
        /// </summary>
        public static string ControlDesignerWidget
        {
            get
            {
                return SR.GetString("ControlDesignerWidget", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlLabelText language resource
        /// </summary>
        public static string ControlLabelText
        {
            get
            {
                return SR.GetString("ControlLabelText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlMapField language resource
        /// </summary>
        public static string ControlMapField
        {
            get
            {
                return SR.GetString("ControlMapField", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlMapShape language resource
        /// </summary>
        public static string ControlMapShape
        {
            get
            {
                return SR.GetString("ControlMapShape", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlRequirement language resource
        /// </summary>
        public static string ControlRequirement
        {
            get
            {
                return SR.GetString("ControlRequirement", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the PropertiesWindowHeaderTextSyntax language resource
        /// </summary>
        public static string PropertiesWindowHeaderTextSyntax
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextSyntax", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the PropertiesWindowHeaderTextSyntaxContent language resource
        /// </summary>
        public static string PropertiesWindowHeaderTextSyntaxContent
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextSyntaxContent", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlDesignerChangeDataSource language resource
        /// </summary>
        public static string ControlDesignerChangeDataSource
        {
            get
            {
                return SR.GetString("ControlDesignerChangeDataSource", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlDesignerHeaderTextData language resource
        /// </summary>
        public static string ControlDesignerHeaderTextData
        {
            get
            {
                return SR.GetString("ControlDesignerHeaderTextData", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlDesignerHeaderTextProperties language resource
        /// </summary>
        public static string ControlDesignerHeaderTextProperties
        {
            get
            {
                return SR.GetString("ControlDesignerHeaderTextProperties", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlsContainerDataSource language resource
        /// </summary>
        public static string ControlsContainerDataSource
        {
            get
            {
                return SR.GetString("ControlsContainerDataSource", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlsContainerDashboards language resource
        /// </summary>
        public static string ControlsContainerDashboards
        {
            get
            {
                return SR.GetString("ControlsContainerDashboards", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlsContainerWidgets language resource
        /// </summary>
        public static string ControlsContainerWidgets
        {
            get
            {
                return SR.GetString("ControlsContainerWidgets", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleAreaChart language resource
        /// </summary>
        public static string ControlTitleAreaChart
        {
            get
            {
                return SR.GetString("ControlTitleAreaChart", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleChart language resource
        /// </summary>
        public static string ControlTitleChart
        {
            get
            {
                return SR.GetString("ControlTitleChart", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleColumnChart language resource
        /// </summary>
        public static string ControlTitleColumnChart
        {
            get
            {
                return SR.GetString("ControlTitleColumnChart", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleBarChart language resource
        /// </summary>
        public static string ControlTitleBarChart
        {
            get
            {
                return SR.GetString("ControlTitleBarChart", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleBubbleChart language resource
        /// </summary>
        public static string ControlTitleBubbleChart
        {
            get
            {
                return SR.GetString("ControlTitleBubbleChart", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleBubbleMap language resource
        /// </summary>
        public static string ControlTitleBubbleMap
        {
            get
            {
                return SR.GetString("ControlTitleBubbleMap", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleBubbleMapText language resource
        /// </summary>
        public static string ControlTitleBubbleMapText
        {
            get
            {
                // The title and its "Text" variant are two distinct keys, so the two strings can
                // differ per language.
                return SR.GetString("ControlTitleBubbleMapText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleCard language resource
        /// </summary>
        public static string ControlTitleCard
        {
            get
            {
                return SR.GetString("ControlTitleCard", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleCardControl language resource
        /// </summary>
        public static string ControlTitleCardControl
        {
            get
            {
                return SR.GetString("ControlTitleCardControl", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleCheckBox language resource
        /// </summary>
        public static string ControlTitleCheckBox
        {
            get
            {
                return SR.GetString("ControlTitleCheckBox", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleCheckBoxText language resource
        /// </summary>
        public static string ControlTitleCheckBoxText
        {
            get
            {
                return SR.GetString("ControlTitleCheckBoxText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleChoroplethMap language resource
        /// </summary>
        public static string ControlTitleChoroplethMap
        {
            get
            {
                return SR.GetString("ControlTitleChoroplethMap", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleChoroplethMapText language resource
        /// </summary>
        public static string ControlTitleChoroplethMapText
        {
            get
            {
                return SR.GetString("ControlTitleChoroplethMapText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleColumn language resource
        /// </summary>
        public static string ControlTitleColumn
        {
            get
            {
                return SR.GetString("ControlTitleColumn", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleComboBox language resource
        /// </summary>
        public static string ControlTitleComboBox
        {
            get
            {
                return SR.GetString("ControlTitleComboBox", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleComboBoxText language resource
        /// </summary>
        public static string ControlTitleComboBoxText
        {
            get
            {
                return SR.GetString("ControlTitleComboBoxText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleFilterComboBox language resource
        /// </summary>
        public static string ControlTitleFilterComboBox
        {
            get
            {
                return SR.GetString("ControlTitleFilterComboBox", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleComboChart language resource
        /// </summary>
        public static string ControlTitleComboChart
        {
            get
            {
                return SR.GetString("ControlTitleComboChart", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleComboChartText language resource
        /// </summary>
        public static string ControlTitleComboChartText
        {
            get
            {
                return SR.GetString("ControlTitleComboChartText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleDatePicker language resource
        /// </summary>
        public static string ControlTitleDatePicker
        {
            get
            {
                return SR.GetString("ControlTitleDatePicker", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleDatePickerText language resource
        /// </summary>
        public static string ControlTitleDatePickerText
        {
            get
            {
                return SR.GetString("ControlTitleDatePickerText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleDoughnut language resource
        /// </summary>
        public static string ControlTitleDoughnut
        {
            get
            {
                return SR.GetString("ControlTitleDoughnut", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleFunnel language resource
        /// </summary>
        public static string ControlTitleFunnel
        {
            get
            {
                return SR.GetString("ControlTitleFunnel", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleGauge language resource
        /// </summary>
        public static string ControlTitleGauge
        {
            get
            {
                return SR.GetString("ControlTitleGauge", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleCircularGauge language resource
        /// </summary>
        public static string ControlTitleCircularGauge
        {
            get
            {
                return SR.GetString("ControlTitleCircularGauge", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleGrid language resource
        /// </summary>
        public static string ControlTitleGrid
        {
            get
            {
                return SR.GetString("ControlTitleGrid", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleImage language resource
        /// </summary>
        public static string ControlTitleImage
        {
            get
            {
                return SR.GetString("ControlTitleImage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleLabel language resource
        /// </summary>
        public static string ControlTitleLabel
        {
            get
            {
                return SR.GetString("ControlTitleLabel", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleLine language resource
        /// </summary>
        public static string ControlTitleLine
        {
            get
            {
                return SR.GetString("ControlTitleLine", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleListBox language resource
        /// </summary>
        public static string ControlTitleListBox
        {
            get
            {
                return SR.GetString("ControlTitleListBox", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleListBoxText language resource
        /// </summary>
        public static string ControlTitleListBoxText
        {
            get
            {
                return SR.GetString("ControlTitleListBoxText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitlePie language resource
        /// </summary>
        public static string ControlTitlePie
        {
            get
            {
                return SR.GetString("ControlTitlePie", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitlePivotGrid language resource
        /// </summary>
        public static string ControlTitlePivotGrid
        {
            get
            {
                return SR.GetString("ControlTitlePivotGrid", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitlePivotGridText language resource
        /// </summary>
        public static string ControlTitlePivotGridText
        {
            get
            {
                return SR.GetString("ControlTitlePivotGridText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitlePyramid language resource
        /// </summary>
        public static string ControlTitlePyramid
        {
            get
            {
                return SR.GetString("ControlTitlePyramid", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleRadioButton language resource
        /// </summary>
        public static string ControlTitleRadioButton
        {
            get
            {
                return SR.GetString("ControlTitleRadioButton", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleRadioButtonText language resource
        /// </summary>
        public static string ControlTitleRadioButtonText
        {
            get
            {
                return SR.GetString("ControlTitleRadioButtonText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleRangeNavigator language resource
        /// </summary>
        public static string ControlTitleRangeNavigator
        {
            get
            {
                return SR.GetString("ControlTitleRangeNavigator", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleRangeNavigatorText language resource
        /// </summary>
        public static string ControlTitleRangeNavigatorText
        {
            get
            {
                return SR.GetString("ControlTitleRangeNavigatorText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleRangeSlider language resource
        /// </summary>
        public static string ControlTitleRangeSlider
        {
            get
            {
                return SR.GetString("ControlTitleRangeSlider", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleRangeSliderText language resource
        /// </summary>
        public static string ControlTitleRangeSliderText
        {
            get
            {
                return SR.GetString("ControlTitleRangeSliderText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleScatter language resource
        /// </summary>
        public static string ControlTitleScatter
        {
            get
            {
                return SR.GetString("ControlTitleScatter", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleSpline language resource
        /// </summary>
        public static string ControlTitleSpline
        {
            get
            {
                return SR.GetString("ControlTitleSpline", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleSplineAreaChart language resource
        /// </summary>
        public static string ControlTitleSplineAreaChart
        {
            get
            {
                return SR.GetString("ControlTitleSplineAreaChart", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleStackedArea language resource
        /// </summary>
        public static string ControlTitleStackedArea
        {
            get
            {
                return SR.GetString("ControlTitleStackedArea", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleStackedBar language resource
        /// </summary>
        public static string ControlTitleStackedBar
        {
            get
            {
                return SR.GetString("ControlTitleStackedBar", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleStackerColumn language resource
        /// </summary>
        public static string ControlTitleStackerColumn
        {
            get
            {
                // The key literal is spelled as it stands here, while its tooltip counterpart uses
                // "StackedColumn". Each literal must match its own resource entry exactly.
                return SR.GetString("ControlTitleStackerColumn", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleTreeMap language resource
        /// </summary>
        public static string ControlTitleTreeMap
        {
            get
            {
                return SR.GetString("ControlTitleTreeMap", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleTreeMapText language resource
        /// </summary>
        public static string ControlTitleTreeMapText
        {
            get
            {
                return SR.GetString("ControlTitleTreeMapText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlTitleFilterPanel language resource
        /// </summary>
        public static string ControlTitleFilterPanel
        {
            get
            {
                return SR.GetString("ControlTitleFilterPanel", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipArea language resource
        /// </summary>
        public static string ControlToolTipArea
        {
            get
            {
                // The tooltip keys follow the ControlToolTip prefix. Each one needs an entry for
                // every supported display language.
                return SR.GetString("ControlToolTipArea", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipBarChart language resource
        /// </summary>
        public static string ControlToolTipBarChart
        {
            get
            {
                return SR.GetString("ControlToolTipBarChart", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipBubble language resource
        /// </summary>
        public static string ControlToolTipBubble
        {
            get
            {
                return SR.GetString("ControlToolTipBubble", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipBubbleMap language resource
        /// </summary>
        public static string ControlToolTipBubbleMap
        {
            get
            {
                return SR.GetString("ControlToolTipBubbleMap", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipCard language resource
        /// </summary>
        public static string ControlToolTipCard
        {
            get
            {
                return SR.GetString("ControlToolTipCard", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipCheckBox language resource
        /// </summary>
        public static string ControlToolTipCheckBox
        {
            get
            {
                return SR.GetString("ControlToolTipCheckBox", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipChoroplethMap language resource
        /// </summary>
        public static string ControlToolTipChoroplethMap
        {
            get
            {
                return SR.GetString("ControlToolTipChoroplethMap", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipColumn language resource
        /// </summary>
        public static string ControlToolTipColumn
        {
            get
            {
                return SR.GetString("ControlToolTipColumn", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipComboBox language resource
        /// </summary>
        public static string ControlToolTipComboBox
        {
            get
            {
                return SR.GetString("ControlToolTipComboBox", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipComboChart language resource
        /// </summary>
        public static string ControlToolTipComboChart
        {
            get
            {
                return SR.GetString("ControlToolTipComboChart", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipDatePicker language resource
        /// </summary>
        public static string ControlToolTipDatePicker
        {
            get
            {
                return SR.GetString("ControlToolTipDatePicker", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipDoughnut language resource
        /// </summary>
        public static string ControlToolTipDoughnut
        {
            get
            {
                return SR.GetString("ControlToolTipDoughnut", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipDrillBar language resource
        /// </summary>
        public static string ControlToolTipDrillBar
        {
            get
            {
                // The drill variants, for bar, column, doughnut and pie, use keys separate from
                // the plain chart tooltips, so they can carry different wording.
                return SR.GetString("ControlToolTipDrillBar", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipDrillColumn language resource
        /// </summary>
        public static string ControlToolTipDrillColumn
        {
            get
            {
                return SR.GetString("ControlToolTipDrillColumn", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipDrillDoughnut language resource
        /// </summary>
        public static string ControlToolTipDrillDoughnut
        {
            get
            {
                return SR.GetString("ControlToolTipDrillDoughnut", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipDrillPie language resource
        /// </summary>
        public static string ControlToolTipDrillPie
        {
            get
            {
                return SR.GetString("ControlToolTipDrillPie", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipFunnel language resource
        /// </summary>
        public static string ControlToolTipFunnel
        {
            get
            {
                return SR.GetString("ControlToolTipFunnel", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipGauge language resource
        /// </summary>
        public static string ControlToolTipGauge
        {
            get
            {
                return SR.GetString("ControlToolTipGauge", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipGrid language resource
        /// </summary>
        public static string ControlToolTipGrid
        {
            get
            {
                return SR.GetString("ControlToolTipGrid", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipImage language resource
        /// </summary>
        public static string ControlToolTipImage
        {
            get
            {
                return SR.GetString("ControlToolTipImage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipLabel language resource
        /// </summary>
        public static string ControlToolTipLabel
        {
            get
            {
                return SR.GetString("ControlToolTipLabel", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipLine language resource
        /// </summary>
        public static string ControlToolTipLine
        {
            get
            {
                return SR.GetString("ControlToolTipLine", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipListBox language resource
        /// </summary>
        public static string ControlToolTipListBox
        {
            get
            {
                return SR.GetString("ControlToolTipListBox", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipPie language resource
        /// </summary>
        public static string ControlToolTipPie
        {
            get
            {
                return SR.GetString("ControlToolTipPie", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipPivotGrid language resource
        /// </summary>
        public static string ControlToolTipPivotGrid
        {
            get
            {
                return SR.GetString("ControlToolTipPivotGrid", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipPyramid language resource
        /// </summary>
        public static string ControlToolTipPyramid
        {
            get
            {
                return SR.GetString("ControlToolTipPyramid", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipRadioButton language resource
        /// </summary>
        public static string ControlToolTipRadioButton
        {
            get
            {
                return SR.GetString("ControlToolTipRadioButton", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipRangeNavigator language resource
        /// </summary>
        public static string ControlToolTipRangeNavigator
        {
            get
            {
                return SR.GetString("ControlToolTipRangeNavigator", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipRangeSlider language resource
        /// </summary>
        public static string ControlToolTipRangeSlider
        {
            get
            {
                return SR.GetString("ControlToolTipRangeSlider", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipScatter language resource
        /// </summary>
        public static string ControlToolTipScatter
        {
            get
            {
                return SR.GetString("ControlToolTipScatter", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipSpline language resource
        /// </summary>
        public static string ControlToolTipSpline
        {
            get
            {
                return SR.GetString("ControlToolTipSpline", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipStackedArea language resource
        /// </summary>
        public static string ControlToolTipStackedArea
        {
            get
            {
                return SR.GetString("ControlToolTipStackedArea", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipStackedBar language resource
        /// </summary>
        public static string ControlToolTipStackedBar
        {
            get
            {
                return SR.GetString("ControlToolTipStackedBar", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the field corresponding to the ControlToolTipStackedColumn language resource
        /// </summary>
        public static string ControlToolTipStackedColumn
        {
            get
            {
                // This is the last key in this part of the partial class. Other parts of
                // ResourceWrapper can add further properties in the same form.
                return SR.GetString("ControlToolTipStackedColumn", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
    }
}
