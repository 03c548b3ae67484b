/// <summary>
/// Class for ResourceWrapper.
/// </summary>
namespace DashboardApplication.Localization
{
    using System.Globalization;

    /// <summary>
    /// Resource Wrapper
    /// </summary>
    public static partial class ResourceWrapper
    {
        /// <summary>
        /// Tooltip text for Treemap control.
        /// </summary>
        public static string ControlToolTipTreeMap
        {
            get
            {
                // CurrentUICulture is read on every get rather than cached. A culture change on
                // the calling thread therefore shows up the next time a property is read. Text
                // that was already copied into a control keeps the old language until it is read
                // again. Each property in this class follows the same pattern, so each value
                // depends on the UI culture of the thread that reads it.
                return SR.GetString("ControlToolTipTreeMap", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the text for CustomDeleteBoxAlertMessageConfirmation.
        /// </summary>
        public static string CustomDeleteBoxAlertMessageConfirmation
        {
            get
            {
                // The key string must match the resource entry exactly. The compiler does not
                // check it, so a typo only shows up when the text is requested.
                return SR.GetString("CustomDeleteBoxAlertMessageConfirmation", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the text for CustomDeleteBoxAlertMessageConfirmationMultiple.
        /// </summary>
        public static string CustomDeleteBoxAlertMessageConfirmationMultiple
        {
            get
            {
                // This key is separate from the single-item confirmation above. The two texts can
                // therefore be translated independently, for example when a language needs
                // different wording for several items.
                return SR.GetString("CustomDeleteBoxAlertMessageConfirmationMultiple", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the text for CustomerSearchBoxPopupSearchByWise.
        /// </summary>
        public static string CustomerSearchBoxPopupSearchByWise
        {
            get
            {
                return SR.GetString("CustomerSearchBoxPopupSearchByWise", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the resource string for CustomLegendSettingsTitleDefaultFormat.
        /// </summary>
        public static string CustomLegendSettingsTitleDefaultFormat
        {
            get
            {
                // Several legend title keys share the "CustomLegendSettingsTitle" prefix. Each one
                // is still looked up by its full literal, so adding a prefix-based lookup would
                // not fit this pattern.
                return SR.GetString("CustomLegendSettingsTitleDefaultFormat", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the resource string for CustomLegendSettingsTitleEditAs.
        /// </summary>
        public static string CustomLegendSettingsTitleEditAs
        {
            get
            {
                return SR.GetString("CustomLegendSettingsTitleEditAs", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the resource string for CustomLegendSettingsTitleFormat.
        /// </summary>
        public static string CustomLegendSettingsTitleFormat
        {
            get
            {
                return SR.GetString("CustomLegendSettingsTitleFormat", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the resource string for CustomLegendSettingsTitleGroup.
        /// </summary>
        public static string CustomLegendSettingsTitleGroup
        {
            get
            {
                return SR.GetString("CustomLegendSettingsTitleGroup", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the resource string for CustomLegendSettingsTitleUngroup.
        /// </summary>
        public static string CustomLegendSettingsTitleUngroup
        {
            get
            {
                return SR.GetString("CustomLegendSettingsTitleUngroup", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the resource string for CustomMessageBoxCheckBoxMessage.
        /// </summary>
        public static string CustomMessageBoxCheckBoxMessage
        {
            get
            {
                return SR.GetString("CustomMessageBoxCheckBoxMessage", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the resource string for CustomMessageBoxMessage.
        /// </summary>
        public static string CustomMessageBoxMessage
        {
            get
            {
                return SR.GetString("CustomMessageBoxMessage", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the resource string for CustomMessageBoxMessageTitle.
        /// </summary>
        public static string CustomMessageBoxMessageTitle
        {
            get
            {
                return SR.GetString("CustomMessageBoxMessageTitle", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Message in the custom message box about connection to restricted database.
        /// </summary>
        public static string RestrictedDatabaseMessage
        {
            get
            {
                return SR.GetString("RestrictedDatabaseMessage", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Any Text in the context menu of the draggable tables for "Boolean" field.
        /// </summary>
        public static string CustomViewContextMenuBoolean
        {
            get
            {
                return SR.GetString("CustomViewContextMenuBoolean", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Any Text in the context menu of the draggable tables for "Based On Date & Time Format" field.
        /// </summary>
        public static string CustomViewContextMenuBasedOnDateTimeFormat
        {
            get
            {
                // The resource key uses underscores and differs from the property name, so
                // renaming the key in the resource file means editing this literal too. Searching
                // for the property name will not find the key.
                return SR.GetString("CustomView_ContextMenu_BasedOnDateTimeFormat", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Any Text in the context menu of the draggable tables for "DateTime" format.
        /// </summary>
        public static string CustomViewContextMenuDateTime
        {
            get
            {
                return SR.GetString("CustomViewContextMenuDateTime", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Any Text in the context menu of the draggable tables for "Double" field.
        /// </summary>
        public static string CustomViewContextMenuDouble
        {
            get
            {
                return SR.GetString("CustomViewContextMenuDouble", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Any Text in the context menu of the draggable tables for "Format" field.
        /// </summary>
        public static string CustomViewContextMenuFormat
        {
            get
            {
                // The key is spelled with underscores ("CustomView_ContextMenu_Format") rather
                // than matching the property name. Keep the two in step by hand when either one
                // changes.
                return SR.GetString("CustomView_ContextMenu_Format", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Any Text in the context menu of the draggable tables for "Int" field.
        /// </summary>
        public static string CustomViewContextMenuInt
        {
            get
            {
                return SR.GetString("CustomViewContextMenuInt", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Any Text in the context menu of the draggable tables for "String" field.
        /// </summary>
        public static string CustomViewContextMenuString
        {
            get
            {
                return SR.GetString("CustomViewContextMenuString", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Any Text in the field type to be "String".
        /// </summary>
        public static string CustomViewDataTypeString
        {
            get
            {
                return SR.GetString("CustomViewDataTypeString", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Any Text in the context menu of the draggable tables for "Aggregation" option.
        /// </summary>
        public static string CustomViewExpressionAggregation
        {
            get
            {
                return SR.GetString("CustomViewExpressionAggregation", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Any Text in the context menu of the draggable tables for "Arithmetic" option.
        /// </summary>
        public static string CustomViewExpressionArithmetic
        {
            get
            {
                return SR.GetString("CustomViewExpressionArithmetic", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Any Text in the context menu of the draggable tables for "Date" option.
        /// </summary>
        public static string CustomViewExpressionDate
        {
            get
            {
                return SR.GetString("CustomViewExpressionDate", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Any Text in the context menu of the draggable tables for "Duplicate Column" option.
        /// </summary>
        public static string CustomViewExpressionDuplicateColumn
        {
            get
            {
                return SR.GetString("CustomViewExpressionDuplicateColumn", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Any Text in the context menu of the draggable tables for "Rename Column" field.
        /// </summary>
        public static string CustomViewRenameColumn
        {
            get
            {
                return SR.GetString("CustomViewRenameColumn", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets Description For DashboardLink LinkToSettingsWindow CheckBox Enable.
        /// </summary>
        public static string DashboardLinkCheckBoxEnable
        {
            get
            {
                return SR.GetString("DashboardLinkCheckBoxEnable", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Get Description For Dashboardlink LinkToSettingsWindow DashboardRadio Content.
        /// </summary>
        public static string DashboardLinkDashboardRadioContent
        {
            get
            {
                return SR.GetString("DashboardLinkDashboardRadioContent", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets Description For DashboardLink LinkToSettingsWindow LinkTo Tetxblock.
        /// </summary>
        public static string DashboardLinkTo
        {
            get
            {
                return SR.GetString("DashboardLinkTo", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets Description For DashboardLink LinkToSetting Window SetParameters
        /// </summary>
        public static string DashboardLinkSetParameters
        {
            get
            {
                return SR.GetString("DashboardLinkSetParameters", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets Description For RadioButton In DashboardLink LinkToSettingsWindow UrlRadio.
        /// </summary>
        public static string DashboardLinkRadioContent
        {
            get
            {
                return SR.GetString("DashboardLinkRadioContent", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert message for cannot open unsupported file format type.
        /// </summary>
        public static string DashboardUnsupportedFileOpenMessage
        {
            get
            {
                return SR.GetString("DashboardUnsupportedFileOpenMessage", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert Message for Unsupported file details.
        /// </summary>
        public static string DashboardUnsupportedFileOpenDetail
        {
            get
            {
                return SR.GetString("DashboardUnsupportedFileOpenDetail", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert message for cannot open invalid widget.
        /// </summary>
        public static string InvalidWidgetMessage
        {
            get
            {
                return SR.GetString("InvalidWidgetMessage", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert Message for invalid widget details.
        /// </summary>
        public static string InvalidWidgetDetail
        {
            get
            {
                return SR.GetString("InvalidWidgetDetail", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert message for dashboard assemblies which are not found.
        /// </summary>
        public static string DashboardAssemblyMissingMessage
        {
            get
            {
                return SR.GetString("DashboardAssemblyMissingMessage", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert Message with Instruction
        /// </summary>
        public static string DashboardAssemblyMissingDetail
        {
            get
            {
                return SR.GetString("DashboardAssemblyMissingDetail", CultureInfo.CurrentUICulture);
            }
        }        

        /// <summary>
        /// Gets the Single Selection From the ComboBox in NumericEditor.
        /// </summary>
        public static string DashboardComboBoxSingleSelectionText
        {
            get
            {
                return SR.GetString("DashboardComboBoxSingleSelectionText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Message asking to click No to continue.
        /// </summary>
        public static string DashboardControlsAlertMessageClickNoToContinue
        {
            get
            {
                return SR.GetString("DashboardControlsAlertMessageClickNoToContinue", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Message asking to click Yes for filtering.
        /// </summary>
        public static string DashboardControlsAlertMessageClickYesToFilter
        {
            get
            {
                return SR.GetString("DashboardControlsAlertMessageClickYesToFilter", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert message if number of data exceeds the limit of 1000.
        /// </summary>
        public static string DashboardControlsAlertMessageEjCardDataHighText
        {
            get
            {
                return SR.GetString("DashboardControlsAlertMessageEjCardDataHighText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert message if number of data exceeds the limit of 1000.
        /// </summary>
        public static string DashboardControlsAlertMessageEjChartDataHighText
        {
            get
            {
                return SR.GetString("DashboardControlsAlertMessageEjChartDataHighText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert message if number of data exceeds the limit of 1000.
        /// </summary>
        public static string DashboardControlsAlertMessageEjGaugeDataHighText
        {
            get
            {
                return SR.GetString("DashboardControlsAlertMessageEjGaugeDataHighText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert message if the image path is empty.
        /// </summary>
        public static string DashboardControlsAlertMessageEjImagePathEmptyText
        {
            get
            {
                return SR.GetString("DashboardControlsAlertMessageEjImagePathEmptyText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert message if the image path does not exist.
        /// </summary>
        public static string DashboardControlsAlertMessageEjImageImagePathNotExistText
        {
            get
            {
                return SR.GetString("DashboardControlsAlertMessageEjImageImagePathNotExistText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert message if number of data exceeds the limit of 1000.
        /// </summary>
        public static string DashboardControlsAlertMessageEjLinerGaugeDataHighText
        {
            get
            {
                // "Liner" is the spelling used in both the property name and the key. Both must
                // keep that spelling for the lookup to match the resource entry.
                return SR.GetString("DashboardControlsAlertMessageEjLinerGaugeDataHighText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert message if number of data exceeds the limit of 12.
        /// </summary>
        public static string DashboardControlsAlertMessageEjLinerGaugeSeriesDataLimitMessage
        {
            get
            {
                // This shares the "Liner" spelling with the entry above. The key and the property
                // name agree here, so a rename has to touch both.
                return SR.GetString("DashboardControlsAlertMessageEjLinerGaugeSeriesDataLimitMessage", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert message if number of data exceeds the limit of 1000.
        /// </summary>
        public static string DashboardControlsAlertMessageEjMapDataHighText
        {
            get
            {
                return SR.GetString("DashboardControlsAlertMessageEjMapDataHighText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert message if measure type is not given.
        /// </summary>
        public static string DashboardControlsAlertMessageEjRangeSliderMeasureTypeText
        {
            get
            {
                return SR.GetString("DashboardControlsAlertMessageEjRangeSliderMeasureTypeText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert message if Null value is given.
        /// </summary>
        public static string DashboardControlsAlertMessageEjRangeSliderNullValue
        {
            get
            {
                // The key shortens "Message" to "Msg", so it differs from the property name. The
                // resource entry must keep this exact spelling for the lookup to match.
                return SR.GetString("DashboardControlsAlertMsgEjRangeSliderNullValue", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert message if problem occurred in control while setting image.
        /// </summary>
        public static string DashboardDesignerAlertBoxMessageErrorInControlReportImage
        {
            get
            {
                return SR.GetString("DashboardDesignerAlertBoxMessageErrorInControlReportImage", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert message if problem occurred in control while setting label.
        /// </summary>
        public static string DashboardDesignerAlertBoxMessageErrorInControlReportLabel
        {
            get
            {
                return SR.GetString("DashboardDesignerAlertBoxMessageErrorInControlReportLabel", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert message if problem occurred on loading.
        /// </summary>
        public static string DashboardDesignerAlertBoxMessageErrorOnLoading
        {
            get
            {
                return SR.GetString("DashboardDesignerAlertBoxMessageErrorOnLoading", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert message if Selected file does not exist.
        /// </summary>
        public static string DashboardDesignerAlertBoxMessageFileNotExist
        {
            get
            {
                return SR.GetString("DashboardDesignerAlertBoxMessageFileNotExist", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert message for the initial filter.
        /// </summary>
        public static string DashboardDesignerAlertBoxMessageInitialFilter
        {
            get
            {
                return SR.GetString("DashboardDesignerAlertBoxMessageInitialFilter", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert message for removing data.
        /// </summary>
        public static string DashboardDesignerAlertBoxMessageRemoveData
        {
            get
            {
                return SR.GetString("DashboardDesignerAlertBoxMessageRemoveData", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert message for resetting the control.
        /// </summary>
        public static string DashboardDesignerAlertBoxMessageResetControl
        {
            get
            {
                return SR.GetString("DashboardDesignerAlertBoxMessageResetControl", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert message to Save changes.
        /// </summary>
        public static string DashboardDesignerAlertBoxMessageSaveChanges
        {
            get
            {
                return SR.GetString("DashboardDesignerAlertBoxMessageSaveChanges", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Alert message to save DataSource.
        /// </summary>
        public static string DashboardDesignerAlertBoxMessageSaveDataSource
        {
            get
            {
                return SR.GetString("DashboardDesignerAlertBoxMessageSaveDataSource", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for clsoe.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemClose
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemClose", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for Disable delete alert.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemDisableDeleteAlert
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemDisableDeleteAlert", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for Enable delete alert.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemEnableDeleteAlert
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemEnableDeleteAlert", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for preview window.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemPreviewWindow
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemPreviewWindow", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for Server.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemServer
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemServer", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for settings.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemSettings
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemSettings", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for Add DataSource.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemAddDataSource
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemAddDataSource", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for Close Tab.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemCloseTab
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemCloseTab", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for copy.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemCopy
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemCopy", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for cut.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemCut
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemCut", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for dashboard.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemDashboard
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemDashboard", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for dashboard settings.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemDashboardSettings
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemDashboardSettings", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for datasource.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemDataSource
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemDataSource", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for delete.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemDelete
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemDelete", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for edit.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemEdit
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemEdit", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for export data source.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemExportDataSource
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemExportDataSource", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for File.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemFile
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemFile", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for filter action.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemFilterAction
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemFilterAction", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for import dashboard.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemImportDashboard
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemImportDashboard", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for import data source.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemImportDataSource
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemImportDataSource", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for Log On.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemLogOn
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemLogOn", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for Log Off.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemLogOff
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemLogOff", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for new.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemNew
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemNew", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for new as package.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemNewAsPackage
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemNewAsPackage", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for new Add.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemAdd
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemAdd", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for online help.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemOnlineHelp
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemOnlineHelp", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for open.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemOpen
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemOpen", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for paste.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemPaste
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemPaste", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for preview settings.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemPreviewSettings
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemPreviewSettings", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for publish.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemPublish
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemPublish", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for publish window.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemPublishWindow
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemPublishWindow", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for quit.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemQuit
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemQuit", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header menu item text for recent
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemRecent
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemRecent", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The confirmation to be shown to the user while duplicating a DataSource.
        /// </summary>
        public static string DuplicateDataSourceConfirmation
        {
            get
            {
                return SR.GetString("DuplicateDataSourceConfirmation", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The Custom Alert Box Browse Content.
        /// </summary>
        public static string CustomAlertBoxBrowseContent
        {
            get
            {
                return SR.GetString("CustomAlertBoxBrowseContent", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the content for the AlertBox Ok button.
        /// </summary>
        public static string AlertBoxEjGridPropertiesLoadedActionOkButton
        {
            get
            {
                return SR.GetString("AlertBoxEjGridPropertiesLoadedActionOkButton", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the value for the GridPropertiesLoadedAction to get the Difference Display Name from.
        /// </summary>
        public static string EjGridPropertiesLoadedActionGetDeltaDisplayNameOf
        {
            get
            {
                // This text and the "VS" entry below are separate keys under the same prefix. Each
                // is looked up on its own.
                return SR.GetString("EjGridPropertiesLoadedActionGetDeltaDisplayNameOf", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the value for the GridPropertiesLoadedAction to get the Difference DisplayName Value.
        /// </summary>
        public static string EjGridPropertiesLoadedActionGetDeltaDisplayNameVS
        {
            get
            {
                // The "VS" suffix is part of the key as it stands, and the resource entry must use
                // the same casing.
                return SR.GetString("EjGridPropertiesLoadedActionGetDeltaDisplayNameVS", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Resource string for World Map Countries.
        /// </summary>
        public static string BubbleMapPropertiesWindowWorldMapCountries
        {
            get
            {
                // Map region names are fetched per call in the current UI culture, like every
                // other text here. A list built from them keeps the language that was current when
                // it was built.
                return SR.GetString("BubbleMapPropertiesWindowWorldMapCountries", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Resource string for World Map Continent.
        /// </summary>
        public static string BubbleMapPropertiesWindowWorldMapContinent
        {
            get
            {
                return SR.GetString("BubbleMapPropertiesWindowWorldMapContinent", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Get United State Of America.
        /// </summary>
        public static string BubbleMapPropertiesWindowUnitedStatesOfAmerica
        {
            get
            {
                return SR.GetString("BubbleMapPropertiesWindowUnitedStatesOfAmerica", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Get AustraliaTerritories
        /// </summary>
        public static string BubbleMapPropertiesWindowAustraliaTerritories
        {
            get
            {
                return SR.GetString("BubbleMapPropertiesWindowAustraliaTerritories", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Get Africa
        /// </summary>
        public static string BubbleMapPropertiesWindowAfrica
        {
            get
            {
                return SR.GetString("BubbleMapPropertiesWindowAfrica", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Get Asia
        /// </summary>
        public static string BubbleMapPropertiesWindowAsia
        {
            get
            {
                return SR.GetString("BubbleMapPropertiesWindowAsia", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Get Canada
        /// </summary>
        public static string BubbleMapPropertiesWindowCanada
        {
            get
            {
                return SR.GetString("BubbleMapPropertiesWindowCanada", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Get Europe
        /// </summary>
        public static string BubbleMapPropertiesWindowEurope
        {
            get
            {
                return SR.GetString("BubbleMapPropertiesWindowEurope", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Get France
        /// </summary>
        public static string BubbleMapPropertiesWindowFrance
        {
            get
            {
                return SR.GetString("BubbleMapPropertiesWindowFrance", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Get Germany
        /// </summary>
        public static string BubbleMapPropertiesWindowGermany
        {
            get
            {
                return SR.GetString("BubbleMapPropertiesWindowGermany", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Get India
        /// </summary>
        public static string BubbleMapPropertiesWindowIndia
        {
            get
            {
                return SR.GetString("BubbleMapPropertiesWindowIndia", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Get north america
        /// </summary>
        public static string BubbleMapPropertiesWindowNorthAmerica
        {
            get
            {
                return SR.GetString("BubbleMapPropertiesWindowNorthAmerica", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Get south america
        /// </summary>
        public static string BubbleMapPropertiesWindowSouthAmerica
        {
            get
            {
                return SR.GetString("BubbleMapPropertiesWindowSouthAmerica", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Get UnitedKingdom
        /// </summary>
        public static string BubbleMapPropertiesWindowUnitedKingdom
        {
            get
            {
                return SR.GetString("BubbleMapPropertiesWindowUnitedKingdom", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The Remove BoldString for specifying the text in Bold style.
        /// </summary>
        public static string AlertBoxBold
        {
            get
            {
                // This is looked up by its own key like the other style labels. It is not derived
                // from the style name, so translating one label leaves the others unchanged.
                return SR.GetString("AlertBoxBold", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The Remove ItalicString for specifying the text in Italic style.
        /// </summary>
        public static string AlertBoxItalic
        {
            get
            {
                return SR.GetString("AlertBoxItalic", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The Remove UnderlineString for specifying the text in Underline style.
        /// </summary>
        public static string AlertBoxUnderline
        {
            get
            {
                return SR.GetString("AlertBoxUnderline", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The Remove HyperlinkString for specifying the text in Hyperlink style.
        /// </summary>
        public static string AlertBoxHyperlink
        {
            get
            {
                return SR.GetString("AlertBoxHyperlink", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Comparison Parameter "Contains" for the Dashboard Items.
        /// </summary>
        public static string CustomSearchBoxContains
        {
            get
            {
                // The comparison option texts ("Contains", "Begins", "Ends") come back translated.
                // Code that compares against these returned values would see different strings in
                // each UI language.
                return SR.GetString("CustomSearchBoxContains", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Comparison Parameter "Begins With" for the Dashboard Items.
        /// </summary>
        public static string CustomSearchBoxBegins
        {
            get
            {
                return SR.GetString("CustomSearchBoxBegins", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Comparison Parameter "Ends With" for the Dashboard Items.
        /// </summary>
        public static string CustomSearchBoxEnds
        {
            get
            {
                return SR.GetString("CustomSearchBoxEnds", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Gets the Resource string for the Table TableView.
        /// </summary>
        public static string CustomSearchBoxTable
        {
            get
            {
                return SR.GetString("CustomSearchBoxTable", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The Custom Alert Box FilePath.
        /// </summary>
        public static string CustomAlertBoxFilePath
        {
            get
            {
                return SR.GetString("CustomAlertBoxFilePath", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Description text of the title editor.
        /// </summary>
        public static string TitleEditorDescription
        {
            get
            {
                return SR.GetString("TitleEditorDescription", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Get the content of Filter ClearButton.
        /// </summary>
        public static string ControlDesignerClearFilterContent
        {
            get
            {
                return SR.GetString("ControlDesignerClearFilterContent", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Text for Color ToolTip.
        /// </summary>
        public static string BubbleColorSelectorColorText
        {
            get
            {
                return SR.GetString("BubbleColorSelectorColorText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Text for ControlDesigner Loading.
        /// </summary>
        public static string ControlDesignerLoadingText
        {
            get
            {
                return SR.GetString("ControlDesignerLoadingText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The DataSource Search Text.
        /// </summary>
        public static string CustomSearchBoxPopupSearchText
        {
            get
            {
                return SR.GetString("CustomSearchBoxPopupSearchText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Text for Dashboard Designer.
        /// </summary>
        public static string DashboardDesignerDataSource1
        {
            get
            {
                // This key ends in "1" and is separate from "DashboardDesignerDataSource" below.
                // The two are looked up as different resource entries, and dropping the suffix
                // would return the other text.
                return SR.GetString("DashboardDesignerDataSource1", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Text for Dashboard Designer.
        /// </summary>
        public static string DashboardDesignerDataSource
        {
            get
            {
                // This is a distinct key from "DashboardDesignerDataSource1" above, even though
                // the names differ only by the suffix.
                return SR.GetString("DashboardDesignerDataSource", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Text for Dashboard Designer.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemRedo
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemRedo", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Text for Dashboard Designer.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemRefreshSetting
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemRefreshSetting", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Text for Dashboard Designer.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemSave
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemSave", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Text for Dashboard Designer.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemSaveAll
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemSaveAll", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Text for Dashboard Designer.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemSaveAs
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemSaveAs", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Text for Dashboard Designer.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemServerSettings
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemServerSettings", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Text for Dashboard Designer.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemUndo
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuItemUndo", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Text for Dashboard Designer.
        /// </summary>
        public static string DashboardDesignerHeaderMenuItemUserFilter
        {
            get
            {
                // The key uses underscores ("DashboardDesigner_HeaderMenu_Item_UserFilter") while
                // the property name does not. A rename of one does not carry over to the other.
                return SR.GetString("DashboardDesigner_HeaderMenu_Item_UserFilter", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Text for Dashboard Designer.
        /// </summary>
        public static string DashboardDesignerHeaderMenuSubitemDashboard
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuSubitemDashboard", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Text for Dashboard Designer.
        /// </summary>
        public static string DashboardDesignerHeaderMenuSubitemDataSource
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuSubitemDataSource", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Text for Dashboard Designer.
        /// </summary>
        public static string DashboardDesignerHeaderMenuSubitemWidget
        {
            get
            {
                return SR.GetString("DashboardDesignerHeaderMenuSubitemWidget", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Got the tool tip for export button
        /// </summary>
        public static string DashboardDesignerToolTipExport
        {
            get
            {
                return SR.GetString("DashboardDesignerToolTipExport", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Got the tool tip for home button
        /// </summary>
        public static string DashboardDesignerToolTipHome
        {
            get
            {
                return SR.GetString("DashboardDesignerToolTipHome", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Got the tool tip for preview window button
        /// </summary>
        public static string DashboardDesignerToolTipPreviewWindow
        {
            get
            {
                return SR.GetString("DashboardDesignerToolTipPreviewWindow", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Got the tool tip for publish button
        /// </summary>
        public static string DashboardDesignerToolTipPublish
        {
            get
            {
                return SR.GetString("DashboardDesignerToolTipPublish", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Text for StatusText in SchedulerWindow
        /// </summary>
        public static string SchedulerWindowStatusText
        {
            get
            {
                // The scheduler window labels are plain lookups and carry no runtime values. Any
                // formatting of times happens wherever the caller uses them.
                return SR.GetString("SchedulerWindowStatusText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Text for NextRuntime in SchedulerWindow
        /// </summary>
        public static string SchedulerWindowNextRuntime
        {
            get
            {
                return SR.GetString("SchedulerWindowNextRuntime", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Text for LastRuntime in SchedulerWindow
        /// </summary>
        public static string SchedulerWindowLastRuntime
        {
            get
            {
                return SR.GetString("SchedulerWindowLastRuntime", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Text for CreateSchedule Radio Button
        /// </summary>
        public static string PublishWindowCreateSchedule
        {
            get
            {
                return SR.GetString("PublishWindowCreateSchedule", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Text for Connection Radio Button
        /// </summary>
        public static string PublishWindowConnection
        {
            get
            {
                return SR.GetString("PublishWindowConnection", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Text for View existing Schedules Radio Button
        /// </summary>
        public static string PublishWindowViewExistingSchedulesText
        {
            get
            {
                return SR.GetString("PublishWindowViewExistingSchedulesText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Text for Agent IpText in Publish Window 
        /// </summary>
        public static string PublishWindowAgentIpText
        {
            get
            {
                // This is a label text for the publish window only. The getter does not read or
                // validate any address.
                return SR.GetString("PublishWindowAgentIpText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Text for Reset TextBlock In Linking Parameter Setting Window 
        /// </summary>
        public static string LinkingParameterSettingsWindowResetText
        {
            get
            {
                return SR.GetString("LinkingParameterSettingsWindowResetText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The text description for Showing all columns.
        /// </summary>
        public static string GadgetDataPreviewShowAllColumnsText
        {
            get
            {
                return SR.GetString("GadgetDataPreviewShowAllColumnsText", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Header Text For Dashboard Link It Returns the value Dashboard Link Preview .
        /// </summary>
        public static string DashboardLinkingPreview
        {
            get
            {
                // This is the last entry in this part of the class. New texts follow the same
                // getter shape, with the key literal and CurrentUICulture passed on each read.
                return SR.GetString("DashboardLinkingPreview", CultureInfo.CurrentUICulture);
            }
        }
    }
}
