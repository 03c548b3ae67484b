/*
 * Exposes the designer's display texts as static read-only string properties, each of whose
 * getters hands one fixed key and a culture to SR.GetString and returns that call's result
 * unchanged. A caller reads a property, the getter runs the lookup at that moment, and the text
 * goes straight back to the caller, so the class holds no fields, shares no state and needs no
 * call order. All but nine getters pass CultureInfo.CurrentUICulture. The regions only group
 * properties for reading and play no part in the lookup.
 */
using System.Globalization;

namespace DashboardApplication.Localization
{
    public static partial class ResourceWrapper
    {
        #region Miscellaneous
        /// <summary>
        /// Every property in this class passes its own name as the key string, and that string must
        /// stay spelled exactly as it is. Renaming a property without renaming the key, or the
        /// reverse, breaks that pairing. Each getter reads again on every access and caches
        /// nothing, so a culture change shows up on the next read.
        /// </summary>
        public static string ServerExplorerFileImportRestriction
        {
            // This passes CultureInfo.CurrentUICulture, the display-language culture of the
            // calling thread. Most getters below do the same, so text follows the UI language
            // rather than the number and date formatting culture.
            get { return SR.GetString("ServerExplorerFileImportRestriction", CultureInfo.CurrentUICulture); }
        }
        #endregion

        #region Server
        /// <summary>
        /// This key and the detail key below are separate strings, so a short caption and a longer
        /// explanation can be shown apart.
        /// </summary>
        public static string DIPServerLoginFailed
        {
            // The key is a plain string literal rather than nameof(DIPServerLoginFailed), so an
            // IDE rename of the property leaves this literal exactly as it was.
            get { return SR.GetString("DIPServerLoginFailed", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// This is read separately from DIPServerLoginFailed, and each read takes the culture
        /// current at that moment. A caller that reads the caption, then changes the thread's UI
        /// culture, then reads the detail gets the two texts in different cultures.
        /// </summary>
        public static string DIPServerLoginFailedDetail
        {
            // No text from the caption is folded in here. A message that shows both is put
            // together by its caller.
            get { return SR.GetString("DIPServerLoginFailedDetail", CultureInfo.CurrentUICulture); }
        }
        #endregion

        #region Widget Actions
        /// <summary>
        /// These four texts are labels for widget action choices. WidgetActionNone is the label for
        /// the no-action choice.
        /// </summary>
        public static string WidgetActionApplyFilter
        {
            // The four action labels are independent lookups. Nothing in these getters fixes their
            // order in a list or ties a label to any action value.
            get { return SR.GetString("WidgetActionApplyFilter", CultureInfo.CurrentUICulture); }
        }
        public static string WidgetActionOpenURL
        {
            get { return SR.GetString("WidgetActionOpenURL", CultureInfo.CurrentUICulture); }
        }
        public static string WidgetActionDrillDown
        {
            get { return SR.GetString("WidgetActionDrillDown", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// The returned text depends on CurrentUICulture. A comparison of a stored label against
        /// this property only matches while the same language is active. Example: a value saved
        /// under one language no longer equals the text read under another whose entry differs.
        /// </summary>
        public static string WidgetActionNone
        {
            get { return SR.GetString("WidgetActionNone", CultureInfo.CurrentUICulture); }
        }
        #endregion

        #region File Handling
        /// <summary>
        /// Read the property each time the message is shown rather than keeping it in a field,
        /// since a stored copy keeps the culture that was current when it was read.
        /// </summary>
        public static string DashboardWidgetUnsupportedFileOpenMessage
        {
            // CultureInfo.CurrentUICulture belongs to the calling thread. A read made on a worker
            // thread whose UI culture differs from the UI thread's gets that worker's culture.
            get { return SR.GetString("DashboardWidgetUnsupportedFileOpenMessage", CultureInfo.CurrentUICulture); }
        }
        #endregion

        #region Dashboard View Designer
        /// <summary>
        /// The minimum and span keys below are separate strings. Callers can then build a message
        /// from the general text plus the row or column part.
        /// </summary>
        public static string DIPServerLoginTextBoxTooltip
        {
            // The key begins with DIPServerLogin like the two server texts above, yet the property
            // sits in this region. Its placement affects only where a reader finds it, not what is
            // looked up.
            get { return SR.GetString("DIPServerLoginTextBoxTooltip", CultureInfo.CurrentUICulture); }
        }
        public static string WidgetRequiresMinimum
        {
            // WidgetRequiresMinimum and the two span texts come back as separate strings. Any
            // sentence joining them is assembled by the caller, so word order across languages is
            // decided there, not here.
            get { return SR.GetString("WidgetRequiresMinimum", CultureInfo.CurrentUICulture); }
        }

        public static string WidgetMinimumRowSpan
        {
            get { return SR.GetString("WidgetMinimumRowSpan", CultureInfo.CurrentUICulture); }
        }

        public static string WidgetMinimumColumnSpan
        {
            // The row and column variants differ only in their key literal. Swapping the two
            // literals would exchange the texts with no error, since nothing here checks which one
            // is returned.
            get { return SR.GetString("WidgetMinimumColumnSpan", CultureInfo.CurrentUICulture); }
        }

        public static string PropertiesWindowHeaderTextCheckBoxViewToolTip
        {
            get { return SR.GetString("PropertiesWindowHeaderTextCheckBoxViewToolTip", CultureInfo.CurrentUICulture); }
        }

        public static string ViewsDesignCanvasActionAlertMessageDashboardEmpty
        {
            // The getter returns the alert text whatever the dashboard's state. It inspects no
            // dashboard and decides nothing about when the alert appears.
            get { return SR.GetString("ViewsDesignCanvasActionAlertMessageDashboardEmpty", CultureInfo.CurrentUICulture); }
        }
        #endregion

        #region File Handling

        /// <summary>
        /// These four texts are the choices offered for a file during publishing. They are kept as
        /// one group so every choice is localized the same way.
        /// </summary>
        public static string FileEntityRenameFile
        {
            get { return SR.GetString("FileEntityRenameFile", CultureInfo.CurrentUICulture); }
        }

        public static string FileEntityReplaceFile
        {
            // Each file choice has its own key. Even where a language uses the same wording for
            // two choices, they stay two separate lookups and nothing here merges them.
            get { return SR.GetString("FileEntityReplaceFile", CultureInfo.CurrentUICulture); }
        }
        public static string FileEntityReferFile
        {
            get { return SR.GetString("FileEntityReferFile", CultureInfo.CurrentUICulture); }
        }
        public static string FileEntityConfirmFileToPublish
        {
            // The confirmation text is grouped with the three choices and passes the same
            // CurrentUICulture. All four therefore change language together on the next read.
            get { return SR.GetString("FileEntityConfirmFileToPublish", CultureInfo.CurrentUICulture); }
        }
        #endregion

        #region Dashboard Controls
        public static string ExportUnavailableIconTooltip
        {
            // Tooltip getters run whenever a binding or caller reads them. Each read repeats the
            // lookup, which keeps the text current at the cost of one lookup per read.
            get { return SR.GetString("ExportUnavailableIconTooltip", CultureInfo.CurrentUICulture); }
        }

        public static string ExportPopupCloseTooltip
        {
            get { return SR.GetString("ExportPopupCloseTooltip", CultureInfo.CurrentUICulture); }
        }

        public static string IndexSelectionIconTooltip
        {
            get { return SR.GetString("IndexSelectionIconTooltip", CultureInfo.CurrentUICulture); }
        }

        public static string InvalidParameterAlertMessage
        {
            // The alert text carries no parameter name from this getter. Any detail about which
            // parameter failed must be added by the caller.
            get { return SR.GetString("InvalidParameterAlertMessage", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// The defer-update texts come in pairs: a label and its tooltip. The turn-off tooltip is a
        /// separate key, so the tooltip can change once deferring is active.
        /// </summary>
        public static string DeferUpdateMenuItem
        {
            // The label and its tooltip are read separately. A menu item that shows both performs
            // two lookups, each with the culture current at its own read.
            get { return SR.GetString("DeferUpdateMenuItem", CultureInfo.CurrentUICulture); }
        }
        public static string DeferUpdateMenuItemTooltip
        {
            get { return SR.GetString("DeferUpdateMenuItemTooltip", CultureInfo.CurrentUICulture); }
        }
        public static string DeferUpdateFetchData
        {
            // The fetch-data label and its tooltip follow the same label-plus-tooltip pairing as
            // the menu item above. Each of the four keys is read on its own.
            get { return SR.GetString("DeferUpdateFetchData", CultureInfo.CurrentUICulture); }
        }
        public static string DeferUpdateFetchDataTooltip
        {
            get { return SR.GetString("DeferUpdateFetchDataTooltip", CultureInfo.CurrentUICulture); }
        }

        public static string DeferUpdateMenuItemTurnOffTooltip
        {
            // Whether the normal or the turn-off tooltip is shown is decided outside these
            // getters. Each getter has no condition and always returns its own key's text,
            // whatever the deferring state.
            get { return SR.GetString("DeferUpdateMenuItemTurnOffTooltip", CultureInfo.CurrentUICulture); }
        }

        public static string DeferUpdateTabChangeAlert
        {
            get { return SR.GetString("DeferUpdateTabChangeAlert", CultureInfo.CurrentUICulture); }
        }

        public static string Custom
        {
            get { return SR.GetString("Custom", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// This key and HavingRefreshToken are separate entries. Text for each token case can be
        /// translated on its own.
        /// </summary>
        public static string HavingAccessToken
        {
            get { return SR.GetString("HavingAccessToken", CultureInfo.CurrentUICulture); }
        }
        public static string HavingRefreshToken
        {
            get { return SR.GetString("HavingRefreshToken", CultureInfo.CurrentUICulture); }
        }
        public static string AuthorizationFlow
        {
            // AuthorizationFlow is looked up independently of the four FlowDescription keys
            // further down. Changing one of those texts leaves this one untouched.
            get { return SR.GetString("AuthorizationFlow", CultureInfo.CurrentUICulture); }
        }
        public static string AuthorizationEndpointURL
        {
            get { return SR.GetString("AuthorizationEndpointURL", CultureInfo.CurrentUICulture); }
        }
        public static string TokenEndpointURL
        {
            // The endpoint labels are text only. No URL is read, checked or stored by these
            // getters.
            get { return SR.GetString("TokenEndpointURL", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// This message is for a duplicate token name. Its wording sits only in the resource, and
        /// this getter adds no name or formatting.
        /// </summary>
        public static string TokenNameAlreadyExist
        {
            get { return SR.GetString("TokenNameAlreadyExist", CultureInfo.CurrentUICulture); }
        }
        public static string AccessToken
        {
            get { return SR.GetString("AccessToken", CultureInfo.CurrentUICulture); }
        }
        public static string RequestMethod
        {
            get { return SR.GetString("RequestMethod", CultureInfo.CurrentUICulture); }
        }
        public static string RequestBody
        {
            get { return SR.GetString("RequestBody", CultureInfo.CurrentUICulture); }
        }
        public static string RequestBodyRaw
        {
            // RequestBodyRaw and RequestBodyParameter are distinct keys. The two body modes can
            // therefore be labelled differently while sharing the RequestBody heading above them.
            get { return SR.GetString("RequestBodyRaw", CultureInfo.CurrentUICulture); }
        }
        public static string RequestBodyParameter
        {
            get { return SR.GetString("RequestBodyParameter", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// Header, parameter, name and value labels for request editing are separate keys. That
        /// lets grid headers and remove-button texts differ per language.
        /// </summary>
        public static string PostRequestAdd
        {
            get { return SR.GetString("PostRequestAdd", CultureInfo.CurrentUICulture); }
        }
        public static string PostRequestName
        {
            // The name and value labels carry no column data. A grid header built from them gets
            // only the text, and its width and layout come from elsewhere.
            get { return SR.GetString("PostRequestName", CultureInfo.CurrentUICulture); }
        }
        public static string PostRequestValue
        {
            get { return SR.GetString("PostRequestValue", CultureInfo.CurrentUICulture); }
        }
        public static string PostRequestHeader
        {
            get { return SR.GetString("PostRequestHeader", CultureInfo.CurrentUICulture); }
        }
        public static string DataFormat
        {
            get { return SR.GetString("DataFormat", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The header and parameter remove texts are separate keys even where a language uses the
        /// same words. A translation can change one without touching the other.
        /// </summary>
        public static string PostRequestHeaderRemove
        {
            get { return SR.GetString("PostRequestHeaderRemove", CultureInfo.CurrentUICulture); }
        }
        public static string PostRequestParameterRemove
        {
            get { return SR.GetString("PostRequestParameterRemove", CultureInfo.CurrentUICulture); }
        }
        public static string NoInternetConnection
        {
            // This getter performs no network check. It returns the same text whatever the actual
            // connection state.
            get { return SR.GetString("NoInternetConnection", CultureInfo.CurrentUICulture); }
        }
        public static string AccessTokenObtainedText
        {
            // No token data is inserted into this text. Any token detail shown next to it must be
            // supplied by the caller.
            get { return SR.GetString("AccessTokenObtainedText", CultureInfo.CurrentUICulture); }
        }
        public static string DashboardParameterStoredProcedureText
        {
            get { return SR.GetString("DashboardParameterStoredProcedureText", CultureInfo.CurrentUICulture); }
        }
        public static string DashboardParameterQueryMode
        {
            // The DashboardParameter prefix shared with the stored procedure, expression and REST
            // texts is only naming. Each key stands alone in the lookup.
            get { return SR.GetString("DashboardParameterQueryMode", CultureInfo.CurrentUICulture); }
        }
        public static string DashboardParameterExpressionText
        {
            get { return SR.GetString("DashboardParameterExpressionText", CultureInfo.CurrentUICulture); }
        }
        public static string DashboardParameterRestAPIText
        {
            get { return SR.GetString("DashboardParameterRestAPIText", CultureInfo.CurrentUICulture); }
        }

        public static string DashboardParameterRestAPIDeleteText
        {
            // The delete text for REST parameters is a separate key from
            // DashboardParameterRestAPIText, so the two are translated independently.
            get { return SR.GetString("DashboardParameterRestAPIDeleteText", CultureInfo.CurrentUICulture); }
        }
        public static string GlobalFilterPanelHeaderText
        {
            get { return SR.GetString("GlobalFilterPanelHeaderText", CultureInfo.CurrentUICulture); }
        }
        public static string FilterPanelHeaderText
        {
            // This key differs from GlobalFilterPanelHeaderText only by the Global prefix. Reading
            // the wrong property returns the other panel's header and raises no error here.
            get { return SR.GetString("FilterPanelHeaderText", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// Each content choice has a matching tooltip key further down. Adding a choice needs both
        /// a label key and a tooltip key.
        /// </summary>
        public static string UseExistingContentText
        {
            get { return SR.GetString("UseExistingContentText", CultureInfo.CurrentUICulture); }
        }

        public static string UseImportingContentText
        {
            get { return SR.GetString("UseImportingContentText", CultureInfo.CurrentUICulture); }
        }

        public static string UseBothContentText
        {
            // UseBothContentText and RemoveBothContentText pair with UseBothToolTipText and
            // RemoveBothToolTipText below. Keeping the label and tooltip names parallel makes a
            // missing partner easy to spot.
            get { return SR.GetString("UseBothContentText", CultureInfo.CurrentUICulture); }
        }
        public static string RemoveBothContentText
        {
            get { return SR.GetString("RemoveBothContentText", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The key keeps its lower-case "message" spelling as it stands. The lookup is case as
        /// written, so keep the key string unchanged.
        /// </summary>
        public static string AlertmessageForImportGlobalFilter
        {
            get { return SR.GetString("AlertmessageForImportGlobalFilter", CultureInfo.CurrentUICulture); }
        }

        public static string UseExistingToolTipText
        {
            // The tooltip keys follow the label keys in the same order: UseExisting, UseImporting,
            // UseBoth, RemoveBoth. Each tooltip can be matched to its label by position.
            get { return SR.GetString("UseExistingToolTipText", CultureInfo.CurrentUICulture); }
        }

        public static string UseImportingToolTipText
        {
            get { return SR.GetString("UseImportingToolTipText", CultureInfo.CurrentUICulture); }
        }

        public static string UseBothToolTipText
        {
            get { return SR.GetString("UseBothToolTipText", CultureInfo.CurrentUICulture); }
        }
        public static string RemoveBothToolTipText
        {
            get { return SR.GetString("RemoveBothToolTipText", CultureInfo.CurrentUICulture); }
        }

        public static string GlobalFilterPanelContentText
        {
            get { return SR.GetString("GlobalFilterPanelContentText", CultureInfo.CurrentUICulture); }
        }

        public static string ToolTipForGlobalFilterPanel
        {
            // The key puts ToolTip first, unlike the ...ToolTipText keys above. The literal
            // follows the property name exactly, so this naming difference carries into the
            // resource entry.
            get { return SR.GetString("ToolTipForGlobalFilterPanel", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// The empty-name, empty-size, duplicate-name and zero-size texts are distinct keys. Each
        /// validation failure can therefore show its own message.
        /// </summary>
        public static string BinNameShouldNotBeEmpty
        {
            get { return SR.GetString("BinNameShouldNotBeEmpty", CultureInfo.CurrentUICulture); }
        }

        public static string BinSizeShouldNotBeEmpty
        {
            get { return SR.GetString("BinSizeShouldNotBeEmpty", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// The measure prompt for bins is a separate key from the validation texts around it.
        /// Showing or hiding it is left to the caller.
        /// </summary>
        public static string MeasureToCreateBin
        {
            get { return SR.GetString("MeasureToCreateBin", CultureInfo.CurrentUICulture); }
        }
        public static string BinNameAlreadyExists
        {
            // The getter inserts no bin name. A message that names the duplicate must be formatted
            // by the caller from this text.
            get { return SR.GetString("BinNameAlreadyExists", CultureInfo.CurrentUICulture); }
        }

        public static string BinMeasures
        {
            get { return SR.GetString("BinMeasures", CultureInfo.CurrentUICulture); }
        }

        public static string Bin_BinName
        {
            // Bin_BinName and Bin_BinSize carry an underscore that neighbouring keys such as
            // BinNameAlreadyExists lack. A key typed by analogy with those neighbours would leave
            // the underscore out.
            get { return SR.GetString("Bin_BinName", CultureInfo.CurrentUICulture); }
        }

        public static string Bin_BinSize
        {
            get { return SR.GetString("Bin_BinSize", CultureInfo.CurrentUICulture); }
        }

        public static string BinMinValue
        {
            get { return SR.GetString("BinMinValue", CultureInfo.CurrentUICulture); }
        }

        public static string BinMaxValue
        {
            // The min, max and diff texts are labels only. No measure value enters them, so any
            // number shown beside them comes from the caller.
            get { return SR.GetString("BinMaxValue", CultureInfo.CurrentUICulture); }
        }

        public static string BinDiffValue
        {
            get { return SR.GetString("BinDiffValue", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// This key is used as written and must match the resource entry exactly.
        /// </summary>
        public static string BinCntDValue
        {
            get { return SR.GetString("BinCntDValue", CultureInfo.CurrentUICulture); }
        }

        public static string BinSizeMustNotBeZero
        {
            // No bin size is checked in this getter. It only returns the text for the zero case,
            // kept apart from BinSizeShouldNotBeEmpty so that a caller picks one text or the other
            // per failure.
            get { return SR.GetString("BinSizeMustNotBeZero", CultureInfo.CurrentUICulture); }
        }

        public static string CreateBin
        {
            get { return SR.GetString("CreateBin", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// There is one description key per authorization flow. A new flow needs a matching key
        /// here and in the resources.
        /// </summary>
        public static string AuthorizationCodeFlowDescription
        {
            get { return SR.GetString("AuthorizationCodeFlowDescription", CultureInfo.CurrentUICulture); }
        }
        public static string ImplicitFlowDescription
        {
            // These getters take no parameter. Showing a different flow's description means
            // reading a different property, not passing a flow value.
            get { return SR.GetString("ImplicitFlowDescription", CultureInfo.CurrentUICulture); }
        }
        public static string PasswordFlowDescription
        {
            get { return SR.GetString("PasswordFlowDescription", CultureInfo.CurrentUICulture); }
        }
        public static string ClientCredentialFlowDescription
        {
            get { return SR.GetString("ClientCredentialFlowDescription", CultureInfo.CurrentUICulture); }
        }

        public static string DataSourceWizardWindowUpdateButtonContent
        {
            get { return SR.GetString("DataSourceWizardWindowUpdateButtonContent", CultureInfo.CurrentUICulture); }
        }
        public static string DataSourceWizardWindowNextButtonContent
        {
            // The update and next button texts are separate keys. A caller that shows one or the
            // other reads the matching property each time.
            get { return SR.GetString("DataSourceWizardWindowNextButtonContent", CultureInfo.CurrentUICulture); }
        }
        public static string DashboardDesignerHeaderMenuItemGlobalFilter
        {
            // The menu header and the Ctrl+Shift+G shortcut text are separate keys. A translated
            // header does not change the shortcut shown beside it.
            get { return SR.GetString("DashboardDesignerHeaderMenuItemGlobalFilter", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// This is the displayed shortcut text only; it binds no key gesture. Changing the actual
        /// gesture does not update this string, or the reverse.
        /// </summary>
        public static string InputGestureTextCtrlShiftG
        {
            get { return SR.GetString("InputGestureTextCtrlShiftG", CultureInfo.CurrentUICulture); }
        }

        public static string GridColumnNames
        {
            get { return SR.GetString("GridColumnNames", CultureInfo.CurrentUICulture); }
        }
        public static string GridTemplate
        {
            get { return SR.GetString("GridTemplate", CultureInfo.CurrentUICulture); }
        }
        public static string GridSorting
        {
            get { return SR.GetString("GridSorting", CultureInfo.CurrentUICulture); }
        }
        public static string GridTextAlignment
        {
            get { return SR.GetString("GridTextAlignment", CultureInfo.CurrentUICulture); }
        }
        public static string GridHeaderAlignment
        {
            // GridTextAlignment, GridHeaderAlignment and GridContentAlignment are three distinct
            // keys. A change to one alignment label leaves the other two as they are.
            get { return SR.GetString("GridHeaderAlignment", CultureInfo.CurrentUICulture); }
        }
        public static string GridEditSettings
        {
            get { return SR.GetString("GridEditSettings", CultureInfo.CurrentUICulture); }
        }
        public static string GridContentAlignment
        {
            get { return SR.GetString("GridContentAlignment", CultureInfo.CurrentUICulture); }
        }

        public static string Pages
        {
            get { return SR.GetString("Pages", CultureInfo.CurrentUICulture); }
        }

        public static string Items
        {
            // Pages and Items are bare words with no count in them. A pager label showing, say, 3
            // pages is built by the caller from the number 3 and this text.
            get { return SR.GetString("Items", CultureInfo.CurrentUICulture); }
        }

        public static string PreviousPage
        {
            get { return SR.GetString("PreviousPage", CultureInfo.CurrentUICulture); }
        }

        public static string NextPage
        {
            get { return SR.GetString("NextPage", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryRow
        {
            get { return SR.GetString("SummaryRow", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryRowsShow
        {
            // SummaryRowsShow and SummaryRowsCustomize use the plural Rows, while the
            // SummaryRowEditor keys use the singular Row. Each literal must follow its own
            // property's spelling.
            get { return SR.GetString("SummaryRowsShow", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryRowsCustomize
        {
            get { return SR.GetString("SummaryRowsCustomize", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryRowEditorApply
        {
            get { return SR.GetString("SummaryRowEditorApply", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryRowEditorTitle
        {
            get { return SR.GetString("SummaryRowEditorTitle", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryRowEditorAdd
        {
            get { return SR.GetString("SummaryRowEditorAdd", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryRowEditorFormat
        {
            get { return SR.GetString("SummaryRowEditorFormat", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryRowEditorDelete
        {
            get { return SR.GetString("SummaryRowEditorDelete", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// The key keeps its triple "s" spelling. The property name and key string are the same, so
        /// both must stay as written.
        /// </summary>
        public static string SummaryRowEditorExpresssion
        {
            get { return SR.GetString("SummaryRowEditorExpresssion", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryRowEditorRearrange
        {
            get { return SR.GetString("SummaryRowEditorRearrange", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryRowEditorMin
        {
            // Min, Max, Auto and Custom here are option labels. The getters compute nothing, so
            // the aggregation each one names runs outside this class.
            get { return SR.GetString("SummaryRowEditorMin", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryRowEditorMax
        {
            get { return SR.GetString("SummaryRowEditorMax", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryRowEditorAuto
        {
            get { return SR.GetString("SummaryRowEditorAuto", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryRowEditorCustom
        {
            get { return SR.GetString("SummaryRowEditorCustom", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryRowEditorSum
        {
            get { return SR.GetString("SummaryRowEditorSum", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryRowEditorCount
        {
            get { return SR.GetString("SummaryRowEditorCount", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryRowEditorDistinctCount
        {
            // SummaryRowEditorDistinctCount and SummaryRowEditorCount are separate keys. If a
            // translation gave both the same text, the two options would look identical in any
            // list built from them.
            get { return SR.GetString("SummaryRowEditorDistinctCount", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryRowEditorAverage
        {
            get { return SR.GetString("SummaryRowEditorAverage", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryConfigurationReset
        {
            // The SummaryConfiguration keys form a second group beside the SummaryRowEditor keys.
            // Expression appears in both, and only SummaryRowEditorExpresssion has the triple s,
            // so the two spellings are not interchangeable.
            get { return SR.GetString("SummaryConfigurationReset", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryConfigurationShowValue
        {
            get { return SR.GetString("SummaryConfigurationShowValue", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryConfigurationExpression
        {
            get { return SR.GetString("SummaryConfigurationExpression", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryConfigurationColor
        {
            get { return SR.GetString("SummaryConfigurationColor", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryConfigurationTitle
        {
            get { return SR.GetString("SummaryConfigurationTitle", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryConfigurationType
        {
            get { return SR.GetString("SummaryConfigurationType", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryRowEmptyExpression
        {
            // SummaryRowEmptyExpression and SummaryRowExpressionAggregation are message texts. The
            // getters validate no expression and only return what the lookup gives.
            get { return SR.GetString("SummaryRowEmptyExpression", CultureInfo.CurrentUICulture); }
        }

        public static string SummaryRowExpressionAggregation
        {
            get { return SR.GetString("SummaryRowExpressionAggregation", CultureInfo.CurrentUICulture); }
        }

        public static string AddNewRelation
        {
            get { return SR.GetString("AddNewRelation", CultureInfo.CurrentUICulture); }
        }
        public static string AggregatedExpressionInvalidErrorMessage
        {
            get { return SR.GetString("AggregatedExpressionInvalidErrorMessage", CultureInfo.CurrentUICulture); }
        }
        public static string RelationshipManager
        {
            // RelationshipManager is a different key from RelationshipManagerWindowTitle further
            // down. The two texts can differ, and changing one does not change the other.
            get { return SR.GetString("RelationshipManager", CultureInfo.CurrentUICulture); }
        }

        public static string JoinRelationFieldsValidation
        {
            get { return SR.GetString("JoinRelationFieldsValidation", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// This is the variant of JoinRelationFieldsValidation for the case of more than one
        /// relation. The two keys are looked up independently.
        /// </summary>
        public static string JoinRelationFieldsValidationTextForMultipleRelation
        {
            get { return SR.GetString("JoinRelationFieldsValidationTextForMultipleRelation", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// The three TotalExpressionRestricted keys, including the expression-creation one further
        /// down, cover different places in the designer. Each can carry its own wording.
        /// </summary>
        public static string TotalExpressionRestrictedInAxisElementBoxForBlending
        {
            get { return SR.GetString("TotalExpressionRestrictedInAxisElementBoxForBlending", CultureInfo.CurrentUICulture); }
        }

        public static string TotalExpressionRestrictedInControlDesignerElementBoxForBlending
        {
            get { return SR.GetString("TotalExpressionRestrictedInControlDesignerElementBoxForBlending", CultureInfo.CurrentUICulture); }
        }

        public static string PublicWindowUnlistedDashboards
        {
            get { return SR.GetString("PublicWindowUnlistedDashboards", CultureInfo.CurrentUICulture); }
        }
        public static string UpdateDataNotification
        {
            get { return SR.GetString("UpdateDataNotification", CultureInfo.CurrentUICulture); }
        }
        public static string IsolationCodeDecryptError
        {
            // This is the message text only. No decryption happens in this getter.
            get { return SR.GetString("IsolationCodeDecryptError", CultureInfo.CurrentUICulture); }
        }
        public static string UpdateData
        {
            get { return SR.GetString("UpdateData", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// These export format names go through localization like any other text. A language may
        /// therefore render them differently.
        /// </summary>
        public static string Excel
        {
            get { return SR.GetString("Excel", CultureInfo.CurrentUICulture); }
        }
        public static string CSV
        {
            get { return SR.GetString("CSV", CultureInfo.CurrentUICulture); }
        }
        public static string Image
        {
            get { return SR.GetString("Image", CultureInfo.CurrentUICulture); }
        }
        public static string PDF
        {
            // PDF and CSV keys are upper-case while Excel and Image are not. Each literal keeps
            // the case of its property name.
            get { return SR.GetString("PDF", CultureInfo.CurrentUICulture); }
        }
        public static string Preferences
        {
            // Preferences and PreferencesMenu are separate keys, as are DashboardSettings and
            // DashboardSettingsMenu. A window title and the menu entry that opens it can therefore
            // read differently.
            get { return SR.GetString("Preferences", CultureInfo.CurrentUICulture); }
        }
        public static string ExportFormats
        {
            get { return SR.GetString("ExportFormats", CultureInfo.CurrentUICulture); }
        }

        public static string DashboardSettings
        {
            get { return SR.GetString("DashboardSettings", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// Like the other InputGestureText entries, this is display text only.
        /// </summary>
        public static string InputGestureTextCtrlShiftA
        {
            get { return SR.GetString("InputGestureTextCtrlShiftA", CultureInfo.CurrentUICulture); }
        }
        public static string PreferencesMenu
        {
            get { return SR.GetString("PreferencesMenu", CultureInfo.CurrentUICulture); }
        }
        public static string DashboardSettingsMenu
        {
            get { return SR.GetString("DashboardSettingsMenu", CultureInfo.CurrentUICulture); }
        }

        public static string TotalExpressionRestrictedInExpressionCreationForBlending
        {
            // This third TotalExpressionRestricted key sits after the menu texts rather than
            // beside the other two. The lookup does not depend on where the property is declared.
            get { return SR.GetString("TotalExpressionRestrictedInExpressionCreationForBlending", CultureInfo.CurrentUICulture); }
        }
        public static string MismatchUserFilterinLoginWindow
        {
            // The key keeps the lower-case "in" of MismatchUserFilterinLoginWindow. The literal
            // repeats it exactly as written.
            get { return SR.GetString("MismatchUserFilterinLoginWindow", CultureInfo.CurrentUICulture); }
        }

        public static string InputGestureTextCtrlShiftU
        {
            get { return SR.GetString("InputGestureTextCtrlShiftU", CultureInfo.CurrentUICulture); }
        }

        public static string UpdateDataTooltip
        {
            get { return SR.GetString("UpdateDataTooltip", CultureInfo.CurrentUICulture); }
        }

        public static string FitToSizeTooltip
        {
            get { return SR.GetString("FitToSizeTooltip", CultureInfo.CurrentUICulture); }
        }

        public static string ClearFiltersTooltip
        {
            get { return SR.GetString("ClearFiltersTooltip", CultureInfo.CurrentUICulture); }
        }

        public static string UpdateWidget
        {
            get { return SR.GetString("UpdateWidget", CultureInfo.CurrentUICulture); }
        }

        public static string UnsavedBinAlert
        {
            get { return SR.GetString("UnsavedBinAlert", CultureInfo.CurrentUICulture); }
        }

        public static string QueryExecuteSuccessMessage
        {
            // Reading this property runs no query. It returns the success text whether or not any
            // query was executed.
            get { return SR.GetString("QueryExecuteSuccessMessage", CultureInfo.CurrentUICulture); }
        }

        public static string FetchingTablesViewsStoredProcedureSynonym
        {
            get { return SR.GetString("FetchingTablesViewsStoredProcedureSynonym", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// This passes CultureInfo.CurrentCulture, not CurrentUICulture. When the formatting
        /// culture and the UI language differ, this text follows the formatting culture. The same
        /// applies to AxisLabelFontSize, GridAllowTextWrap and the publish-window entries that use
        /// CurrentCulture.
        /// </summary>
        public static string DataLabelFontSize
        {
            get { return SR.GetString("DataLabelFontSize", CultureInfo.CurrentCulture); }
        }

        public static string AxisLabelFontSize
        {
            // Trace with CurrentUICulture de-DE and CurrentCulture en-US. FitToSizeTooltip is
            // looked up for de-DE, while this getter and DataLabelFontSize pass en-US, so the two
            // font-size labels can come back in a different language from the texts around them.
            get { return SR.GetString("AxisLabelFontSize", CultureInfo.CurrentCulture); }
        }

        /// <summary>
        /// This text and the access-token one below are separate keys. The alert can then say which
        /// of the two values is empty.
        /// </summary>
        public static string WebdatasourceSelectedTokenEmptyAlertMessage
        {
            // The key spells Webdatasource with a lower-case "datasource", matching the property
            // name. Copy the literal rather than retyping it from keys elsewhere that capitalise
            // DataSource.
            get { return SR.GetString("WebdatasourceSelectedTokenEmptyAlertMessage",CultureInfo.CurrentUICulture);}
        }

        public static string WebdatasourceAccessTokenEmptyAlertMessage
        {
            get { return SR.GetString("WebdatasourceAccessTokenEmptyAlertMessage", CultureInfo.CurrentUICulture); }
        }

        #endregion

        #region Datasource blending

        public static string ControlDesignerChangeDataSourceBlendingMessage
        {
            get { return SR.GetString("ControlDesignerChangeDataSourceBlendingMessage", CultureInfo.CurrentUICulture); }
        }

        public static string JoinTextForMessageBox
        {
            // The join and reset texts pass the same CurrentUICulture as
            // ControlDesignerChangeDataSourceBlendingMessage. All three change language together
            // on the next read.
            get { return SR.GetString("JoinTextForMessageBox", CultureInfo.CurrentUICulture); }
        }

        public static string ResetTextForMessageBox
        {
            get { return SR.GetString("ResetTextForMessageBox", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// This looks up with CurrentCulture, unlike the CurrentUICulture entries around it in this
        /// region.
        /// </summary>
        public static string GridAllowTextWrap
        {
            get { return SR.GetString("GridAllowTextWrap", CultureInfo.CurrentCulture); }
        }

        #endregion

        #region Relationship Manager

        public static string LeftDatasource
        {
            get { return SR.GetString("LeftDatasource", CultureInfo.CurrentUICulture); }
        }

        public static string LeftColumn
        {
            get { return SR.GetString("LeftColumn", CultureInfo.CurrentUICulture); }
        }

        public static string RightDatasource
        {
            get { return SR.GetString("RightDatasource", CultureInfo.CurrentUICulture); }
        }

        public static string RightColumn
        {
            // The four left and right labels differ only in their key literals. Swapping
            // LeftColumn and RightColumn would mislabel the two sides with no error raised here.
            get { return SR.GetString("RightColumn", CultureInfo.CurrentUICulture); }
        }

        public static string RelationshipManagerWindowTitle
        {
            get { return SR.GetString("RelationshipManagerWindowTitle", CultureInfo.CurrentUICulture); }
        }

        public static string RemoveRelation
        {
            get { return SR.GetString("RemoveRelation", CultureInfo.CurrentUICulture); }
        }

        public static string RemoveJoinCondition
        {
            get { return SR.GetString("RemoveJoinCondition", CultureInfo.CurrentUICulture); }
        }

        #endregion Relationship Manager

        #region DashboardPublishWindow

        /// <summary>
        /// This region mixes both cultures. The privacy and proceed texts use CurrentCulture, while
        /// the settings, confirmation and parameter texts from SettingsButtonUpdateMessage on use
        /// CurrentUICulture.
        /// </summary>
        public static string PublishWindowPrivateDashboard
        {
            get { return SR.GetString("PublishWindowPrivateDashboard", CultureInfo.CurrentCulture);}
        }

        public static string PrivateOptionDetailedMessage
        {
            // The three option details pass CurrentCulture, as PublishWindowPrivateDashboard does.
            // The private, public and unlisted descriptions therefore always resolve for the same
            // culture and switch together.
            get { return SR.GetString("PrivateOptionDetailedMessage", CultureInfo.CurrentCulture);}
        }

        public static string PublicOptionDetailedMessage
        {
            get { return SR.GetString("PublicOptionDetailedMessage", CultureInfo.CurrentCulture);}
        }

        public static string UnlistedOptionDetailedMessage
        {
            get { return SR.GetString("UnlistedOptionDetailedMessage", CultureInfo.CurrentCulture);}
        }

        /// <summary>
        /// The key keeps its "Privary" spelling and must match the resource entry as written.
        /// </summary>
        public static string PrivarySettingsContent 
        {
            get { return SR.GetString("PrivarySettingsContent", CultureInfo.CurrentCulture); }
        }

        public static string ProceedContent
        {
            get { return SR.GetString("ProceedContent", CultureInfo.CurrentCulture); }
        }

        public static string SettingsButtonUpdateMessage
        {
            // Trace with CurrentCulture fr-FR and CurrentUICulture en-GB. ProceedContent above is
            // looked up for fr-FR but this message for en-GB, so a window showing both can mix two
            // cultures.
            get { return SR.GetString("SettingsButtonUpdateMessage", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// This is the duplicate-column variant of SettingsButtonUpdateMessage. Each key resolves
        /// on its own, with no fallback between them.
        /// </summary>
        public static string SettingsButtonUpdateMessageforDuplicateColumn
        {
            get { return SR.GetString("SettingsButtonUpdateMessageforDuplicateColumn", CultureInfo.CurrentUICulture); }
        }

        public static string UpdateConfirmation
        {
            get { return SR.GetString("UpdateConfirmation", CultureInfo.CurrentUICulture); }
        }

        public static string DeleteConfirmation
        {
            // UpdateConfirmation and DeleteConfirmation are separate keys. The getter returns text
            // only, and any confirm-or-cancel result comes from whatever dialog shows it.
            get { return SR.GetString("DeleteConfirmation", CultureInfo.CurrentUICulture); }
        }

        public static string InvalidParameterInRestAPI
        {
            // InvalidParameterInRestAPI is a different key from InvalidParameterAlertMessage
            // declared earlier. Each is looked up by its own literal, and neither getter reads the
            // other.
            get { return SR.GetString("InvalidParameterInRestAPI", CultureInfo.CurrentUICulture); }
        }

        #endregion
    }
}
