/*
 * Supplies display strings as static read-only properties on the partial class ResourceWrapper. No
 * property holds any state: each getter calls SR.GetString with a fixed string key and a
 * CultureInfo read at that moment, and returns the result unchanged. Callers read a property by
 * name instead of repeating key literals and culture arguments at every use site. Most keys match
 * their property names character for character, but a few do not. Most getters pass
 * CurrentUICulture, while one group of four passes CurrentCulture.
 */
namespace DashboardApplication.Localization
{
    public static partial class ResourceWrapper
    {
        /// <summary>
        /// Every getter in this class has the same shape: one SR.GetString call with a string
        /// literal key and a culture, returned as is. The literal, not the property name, is the
        /// key that reaches SR.GetString. Renaming a property therefore leaves the lookup
        /// unchanged, but editing the literal changes what is looked up. Nothing is cached in a
        /// field, so each read makes a fresh call.
        /// </summary>
        public static string UserControlsMasterFilterActionFilterSave
        {
            get
            {
                // The culture is read from the current thread when the getter runs, not when the
                // class loads. If the thread's CurrentUICulture moves from en-US to fr-FR between
                // two reads, the first read passes en-US and the second passes fr-FR. A caller
                // that stores the returned string keeps the value it got at that first read.
                return SR.GetString("UserControlsMasterFilterActionFilterSave", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsMasterFilterActionFilterSourceColumn
        {
            get
            {
                return SR.GetString("UserControlsMasterFilterActionFilterSourceColumn", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsMasterFilterActionFilterTargetColumn
        {
            get
            {
                return SR.GetString("UserControlsMasterFilterActionFilterTargetColumn", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsMasterFilterActionFilterTargetDataSource
        {
            get
            {
                return SR.GetString("UserControlsMasterFilterActionFilterTargetDataSource", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsMasterFilterActionFilterTitle
        {
            get
            {
                return SR.GetString("UserControlsMasterFilterActionFilterTitle", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsMasterFilterActionFilterWarningFilterSchemeSwitch
        {
            get
            {
                return SR.GetString("UserControlsMasterFilterActionFilterWarningFilterSchemeSwitch", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsMasterFilterActionTitle
        {
            get
            {
                return SR.GetString("UserControlsMasterFilterActionTitle", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string FilterActionWindowDashboardLabel
        {
            get
            {
                return SR.GetString("FilterActionWindowDashboardLabel", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsPreviewSettingsAlertMessageInvalidService
        {
            get
            {
                return SR.GetString("UserControlsPreviewSettingsAlertMessageInvalidService", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsPreviewSettingsIis
        {
            get
            {
                return SR.GetString("UserControlsPreviewSettingsIis", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsPreviewSettingsInternalViewer
        {
            get
            {
                return SR.GetString("UserControlsPreviewSettingsInternalViewer", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsPreviewSettingsPreviewService
        {
            get
            {
                return SR.GetString("UserControlsPreviewSettingsPreviewService", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsPreviewSettingsRadioIis
        {
            get
            {
                return SR.GetString("UserControlsPreviewSettingsRadioIis", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsPreviewSettingsRadioButtonWinService
        {
            get
            {
                return SR.GetString("UserControlsPreviewSettingsRadioButtonWinService", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsPreviewSettingsTitle
        {
            get
            {
                return SR.GetString("UserControlsPreviewSettingsTitle", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsPreviewSettingsWindowServiceError
        {
            get
            {
                return SR.GetString("UserControlsPreviewSettingsWindowServiceError", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsPreviewSettingsWindowServiceRunning
        {
            get
            {
                return SR.GetString("UserControlsPreviewSettingsWindowServiceRunning", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsPreviewSettingsWindowServiceStopped
        {
            get
            {
                return SR.GetString("UserControlsPreviewSettingsWindowServiceStopped", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsWeightedAverageChooseWeight
        {
            get
            {
                return SR.GetString("UserControlsWeightedAverageChooseWeight", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string ViewsAboutAppInfoAbout
        {
            get
            {
                return SR.GetString("ViewsAboutAppInfoAbout", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string ViewsAboutAppInformationMenuItemHeaderTextAbout
        {
            get
            {
                return SR.GetString("ViewsAboutAppInformationMenuItemHeaderTextAbout", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string ViewsLanguageResource
        {
            get
            {
                return SR.GetString("ViewsLanguageResource", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string ViewsChooseLanguageMenuItemHeaderText
        {
            get
            {
                return SR.GetString("ViewsChooseLanguageMenuItemHeaderText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string ViewsDefaultLanguageMenuItemHeaderText
        {
            get
            {
                return SR.GetString("ViewsDefaultLanguageMenuItemHeaderText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string ViewsLanguageMenuItemHeaderText
        {
            get
            {
                return SR.GetString("ViewsLanguageMenuItemHeaderText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string ViewsAboutAppInfoMenuItemHeaderTextHelp
        {
            get
            {
                return SR.GetString("ViewsAboutAppInfoMenuItemHeaderTextHelp", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string ViewsAppPreferenceSettingsHeaderTextPreferenceSetting
        {
            get
            {
                return SR.GetString("ViewsAppPreferenceSettingsHeaderTextPreferenceSetting", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string ViewsDataDesignActionAlertMessageDataSourceEmpty
        {
            get
            {
                return SR.GetString("ViewsDataDesignActionAlertMessageDataSourceEmpty", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string ViewsDataSourceWizardAlertMessageIncorrectFileFormat
        {
            get
            {
                return SR.GetString("ViewsDataSourceWizardAlertMessageIncorrectFileFormat", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The Subtitle and Title variants pass separate literals.
        /// WaitingIndicatorSubtitleDataFetch sends "WaitingIndicatorSubtitleDataFetch", and
        /// WaitingIndicatorTitleDataFetch sends "WaitingIndicatorTitleDataFetch". Reading one never
        /// produces the other, and each depends on its own key.
        /// </summary>
        public static string WaitingIndicatorSubtitleDataFetch
        {
            get
            {
                return SR.GetString("WaitingIndicatorSubtitleDataFetch", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorSubtitleWebDataFetch
        {
            get
            {
                return SR.GetString("WaitingIndicatorSubtitleWebDataFetch", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorSubtitleDataSourceConnect
        {
            get
            {
                return SR.GetString("WaitingIndicatorSubtitleDataSourceConnect", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorSubtitleDataSourceConnected
        {
            get
            {
                return SR.GetString("WaitingIndicatorSubtitleDataSourceConnected", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorSubtitleDownloadDataSource
        {
            get
            {
                return SR.GetString("WaitingIndicatorSubtitleDownloadDataSource", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorSubtitleDuplicateDB
        {
            get
            {
                return SR.GetString("WaitingIndicatorSubtitleDuplicateDB", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorSubtitleExport
        {
            get
            {
                return SR.GetString("WaitingIndicatorSubtitleExport", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorSubtitleImportDashboard
        {
            get
            {
                return SR.GetString("WaitingIndicatorSubtitleImportDashboard", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorSubtitleImportingWidget
        {
            get
            {
                return SR.GetString("WaitingIndicatorSubtitleImportingWidget", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorSubtitleLoadingDashboard
        {
            get
            {
                return SR.GetString("WaitingIndicatorSubtitleLoadingDashboard", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorSubtitleLoadingAllDashboards
        {
            get
            {
                return SR.GetString("WaitingIndicatorSubtitleLoadingAllDashboards", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorSubtitleLoadingDB
        {
            get
            {
                return SR.GetString("WaitingIndicatorSubtitleLoadingDB", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorSubtitleLoadingFiles
        {
            get
            {
                return SR.GetString("WaitingIndicatorSubtitleLoadingFiles", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorSubtitleLoadingReport
        {
            get
            {
                return SR.GetString("WaitingIndicatorSubtitleLoadingReport", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorSubtitleLoadingWidget
        {
            get
            {
                return SR.GetString("WaitingIndicatorSubtitleLoadingWidget", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorSubtitleLogOn
        {
            get
            {
                return SR.GetString("WaitingIndicatorSubtitleLogOn", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorSubtitlePublishDashboard
        {
            get
            {
                return SR.GetString("WaitingIndicatorSubtitlePublishDashboard", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorSubtitlePublishDataSource
        {
            get
            {
                return SR.GetString("WaitingIndicatorSubtitlePublishDataSource", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorSubtitlePublishWidget
        {
            get
            {
                return SR.GetString("WaitingIndicatorSubtitlePublishWidget", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorSubtitleSaveAsPackage
        {
            get
            {
                return SR.GetString("WaitingIndicatorSubtitleSaveAsPackage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorTitleDataFetch
        {
            get
            {
                return SR.GetString("WaitingIndicatorTitleDataFetch", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorTitleDataSourceConnect
        {
            get
            {
                return SR.GetString("WaitingIndicatorTitleDataSourceConnect", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorTitleDuplicateDB
        {
            get
            {
                return SR.GetString("WaitingIndicatorTitleDuplicateDB", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorTitleImportDashboard
        {
            get
            {
                return SR.GetString("WaitingIndicatorTitleImportDashboard", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The property name ends in "DB", but the literal passed below ends in "Db". Only the
        /// literal as written, "WaitingIndicatorTitleImportDb", goes to SR.GetString. Renaming the
        /// property to match the literal, or the literal to match the property, changes different
        /// things.
        /// </summary>
        public static string WaitingIndicatorTitleImportDB
        {
            get
            {
                return SR.GetString("WaitingIndicatorTitleImportDb", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorTitleImportFiles
        {
            get
            {
                return SR.GetString("WaitingIndicatorTitleImportFiles", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorTitleImportingWidget
        {
            get
            {
                return SR.GetString("WaitingIndicatorTitleImportingWidget", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorTitleImportWidget
        {
            get
            {
                return SR.GetString("WaitingIndicatorTitleImportWidget", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorTitleLogOn
        {
            get
            {
                return SR.GetString("WaitingIndicatorTitleLogOn", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorTitlePublishDashboard
        {
            get
            {
                return SR.GetString("WaitingIndicatorTitlePublishDashboard", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorTitleReportLoading
        {
            get
            {
                return SR.GetString("WaitingIndicatorTitleReportLoading", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorTitleRetrieveDataFromServer
        {
            get
            {
                return SR.GetString("WaitingIndicatorTitleRetrieveDataFromServer", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WaitingIndicatorTitleSaveAsPackage
        {
            get
            {
                return SR.GetString("WaitingIndicatorTitleSaveAsPackage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WebConnectionDataFetchingErrorAlert
        {
            get
            {
                return SR.GetString("WebConnectionDataFetchingErrorAlert", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WeightedAverageWarning
        {
            get
            {
                return SR.GetString("WeightedAverageWarning", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WidgetDataRestrictionInfo
        {
            get
            {
                return SR.GetString("WidgetDataRestrictionInfo", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WidgetResetRemoveData
        {
            get
            {
                return SR.GetString("WidgetResetRemoveData", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WidgetResetResetProperties
        {
            get
            {
                return SR.GetString("WidgetResetResetProperties", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WidgetsDataRestrictedAlert
        {
            get
            {
                return SR.GetString("WidgetsDataRestrictedAlert", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WidgetsDataRestrictedRecordsAlert
        {
            get
            {
                return SR.GetString("WidgetsDataRestrictedRecordsAlert", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WidgetsNoDataMessage
        {
            get
            {
                return SR.GetString("WidgetsNoDataMessage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string WindowServiceNotInstalled
        {
            get
            {
                return SR.GetString("WindowServiceNotInstalled", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string NoSuchHostIsKnown
        {
            get
            {
                return SR.GetString("NoSuchHostIsKnown", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string XmlFileFriendlyAlertMessage
        {
            get
            {
                return SR.GetString("XmlFileFriendlyAlertMessage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string YesButton
        {
            get
            {
                return SR.GetString("YesButton", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string PropertiesWindowHeaderTextValueLabelRotation
        {
            get
            {
                return SR.GetString("PropertiesWindowHeaderTextValueLabelRotation", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string PropertiesWindowChartPrimaryXAxisTitle
        {
            get
            {
                return SR.GetString("PropertiesWindowChartPrimaryXAxisTitle", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string PropertiesWindowChartPrimaryYAxisTitle
        {
            get
            {
                return SR.GetString("PropertiesWindowChartPrimaryYAxisTitle", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string PropertiesWindowChartSecondaryYAxisTitle
        {
            get
            {
                return SR.GetString("PropertiesWindowChartSecondaryYAxisTitle", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string PropertiesWindowDataLabelValue
        {
            get
            {
                return SR.GetString("PropertiesWindowDataLabelValue", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string PropertiesWindowDataLabelPercentage
        {
            get
            {
                return SR.GetString("PropertiesWindowDataLabelPercentage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string PropertiesWindowDataLabelValueAndPercentage
        {
            get
            {
                return SR.GetString("PropertiesWindowDataLabelValueAndPercentage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string UserFilterMapping
        {
            get
            {
                return SR.GetString("UserFilterMapping", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterFilter
        {
            get
            {
                return SR.GetString("UserFilterFilter", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterMessageSuccess
        {
            get
            {
                return SR.GetString("UserFilterMessageSuccess", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterMessageMatched
        {
            get
            {
                return SR.GetString("UserFilterMessageMatched", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterMessageError
        {
            get
            {
                return SR.GetString("UserFilterMessageError", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterMessageErrorDescription
        {
            get
            {
                return SR.GetString("UserFilterMessageErrorDescription", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterMessageUnmatched
        {
            get
            {
                return SR.GetString("UserFilterMessageUnmatched", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterWarningMessageDescription
        {
            get
            {
                return SR.GetString("UserFilterWarningMessageDescription", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterWarningMessage
        {
            get
            {
                return SR.GetString("UserFilterWarningMessage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string ExpressionEditorFunctionDescriptionCurrentUser
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionCurrentUser", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string ExpressionEditorFunctionDescriptionFullName
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionFullName", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string ExpressionEditorFunctionDescriptionEmail
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionEmail", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string UserFilterTypeUnselected
        {
            get
            {
                return SR.GetString("UserFilterTypeUnselected", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterFilterTypeSelected
        {
            get
            {
                return SR.GetString("UserFilterFilterTypeSelected", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterFilterTypeAll
        {
            get
            {
                return SR.GetString("UserFilterFilterTypeAll", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string UserFilterAutomapTypeEmail
        {
            get
            {
                return SR.GetString("UserFilterAutomapTypeEmail", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterAutomapTypeFullName
        {
            get
            {
                return SR.GetString("UserFilterAutomapTypeFullName", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterAutomapTypeUserName
        {
            get
            {
                return SR.GetString("UserFilterAutomapTypeUserName", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string PreviewButtonPreviewAs
        {
            get
            {
                return SR.GetString("PreviewButtonPreviewAs", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string FetchingUserList
        {
            get
            {
                return SR.GetString("FetchingUserList", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string PreviewButtonPreviewFetchError
        {
            get
            {
                return SR.GetString("PreviewButtonPreviewFetchError", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserBasedFilterFetchError
        {
            get
            {
                return SR.GetString("UserBasedFilterFetchError", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string UserFilterFilterTypeChecked
        {
            get
            {
                return SR.GetString("UserFilterFilterTypeChecked", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterTypeUnchecked
        {
            get
            {
                return SR.GetString("UserFilterTypeUnchecked", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string PreviewButtonPreview
        {
            get
            {
                return SR.GetString("PreviewButtonPreview", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserBasedDataFetchError
        {
            get
            {
                return SR.GetString("UserBasedDataFetchError", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterImport
        {
            get
            {
                return SR.GetString("UserFilterImport", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// This uses the same single call with the key "Users" and CurrentUICulture. Only the brace
        /// layout differs from the surrounding properties.
        /// </summary>
        public static string Users {
            get {
                return SR.GetString("Users", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterExport
        {
            get
            {
                return SR.GetString("UserFilterExport", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The property spells "DataSource" with a capital S, while the literal below spells
        /// "Datasource" with a lowercase s. The literal as written is the key passed to
        /// SR.GetString, so the two spellings cannot be treated as interchangeable when editing
        /// either one.
        /// </summary>
        public static string AlertBoxUserFilterDataSourceImport
        {
            get
            {
                return SR.GetString("AlertBoxUserFilterDatasourceImport", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string UserFilterDataSourceNotExist
        {
            get
            {
                return SR.GetString("UserFilterDataSourceNotExist", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string CopyImportedUserFilterName
        {
            get
            {
                return SR.GetString("CopyImportedUserFilterName", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ChooseUserFilterExport
        {
            get
            {
                return SR.GetString("ChooseUserFilterExport", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ChooseUserFilterImport
        {
            get
            {
                return SR.GetString("ChooseUserFilterImport", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string UserFilterSaveFileName
        {
            get
            {
                return SR.GetString("UserFilterSaveFileName", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string AlertBoxOnOpeningInvalidExportUserFilter
        {
            get
            {
                return SR.GetString("AlertBoxOnOpeningInvalidExportUserFilter", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string DefaultMeasureSelectorChoose
        {
            get
            {
                return SR.GetString("DefaultMeasureSelectorChoose", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DefaultMeasureSelectorTitle
        {
            get
            {
                return SR.GetString("DefaultMeasureSelectorTitle", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DefaultMeasureSelectorNoMeasure
        {
            get
            {
                return SR.GetString("DefaultMeasureSelectorNoMeasure", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string RelationalSplitButtonDefaultMeasure
        {
            get
            {
                return SR.GetString("RelationalSplitButtonDefaultMeasure", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterWindowContextViewUsers
        {
            get
            {
                return SR.GetString("UserFilterWindowContextViewUsers", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string LogOnErrorUserNotFound
        {
            get
            {
                return SR.GetString("LogOnErrorUserNotFound", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string LogOnErrorInvalidPassword
        {
            get
            {
                return SR.GetString("LogOnErrorInvalidPassword", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string LogOnErrorDeletedUser
        {
            get
            {
                return SR.GetString("LogOnErrorDeletedUser", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string LogOnErrorDeactivated
        {
            get
            {
                return SR.GetString("LogOnErrorDeactivated", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string LogOnErrorInvalidUserNamePassword
        {
            get
            {
                return SR.GetString("LogOnErrorInvalidUserNamePassword", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string ConnectionErrorMessage
        {
            get
            {
                return SR.GetString("ConnectionErrorMessage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string LogOnErrorVersionError
        {
            get
            {
                return SR.GetString("LogOnErrorVersionError", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LogOnErrorVersionDetail
        {
            get
            {
                return SR.GetString("LogOnErrorVersionDetail", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LogOnMessageDesignerVersion
        {
            get
            {
                return SR.GetString("LogOnMessageDesignerVersion", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LogOnMessageServerVersion
        {
            get
            {
                return SR.GetString("LogOnMessageServerVersion", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string PublicWindowPublicDashboard
        {
            get
            {
                return SR.GetString("PublicWindowPublicDashboard", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string PublicWindowFavoriteDashboard
        {
            get
            {
                return SR.GetString("PublicWindowFavoriteDashboard", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string SetAsFavoriteErrorMessage
        {
            get
            {
                return SR.GetString("SetAsFavoriteErrorMessage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string FavoriteDashboardText
        {
            get
            {
                return SR.GetString("FavoriteDashboardText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string UserFilterDynamicContent
        {
            get
            {
                return SR.GetString("UserFilterDynamicContent", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterImportButton
        {
            get
            {
                return SR.GetString("UserFilterImportButton", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterExportButton
        {
            get
            {
                return SR.GetString("UserFilterExportButton", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The key literal repeats the property name exactly, including its spelling. Any edit to
        /// the literal must keep it identical to the key SR.GetString is expected to receive.
        /// </summary>
        public static string CalcualtedFieldUnsavedExpressionAlert
        {
            get
            {
                return SR.GetString("CalcualtedFieldUnsavedExpressionAlert", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// This property and the three that follow pass CultureInfo.CurrentCulture, where the rest
        /// of the class passes CurrentUICulture. The two can differ on one thread: with a UI
        /// culture of en-US and a regional culture of fr-FR, these four hand fr-FR to SR.GetString
        /// while their neighbors hand it en-US.
        /// </summary>
        public static string RelativeDateFilterAlertMessageTermNameEmpty
        {
            get
            {
                return SR.GetString("RelativeDateFilterAlertMessageTermNameEmpty", System.Globalization.CultureInfo.CurrentCulture);
            }
        }
        public static string RelativeDateFilterAlertMessageStartAndEndRangeEmpty
        {
            get
            {
                return SR.GetString("RelativeDateFilterAlertMessageStartAndEndRangeEmpty", System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        public static string RelativeDateFilterAlertMsgStartAndEndRangeLessThan
        {
            get
            {
                return SR.GetString("RelativeDateFilterAlertMsgStartAndEndRangeLessThan", System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// This is the last of the four getters that pass CurrentCulture. The properties from here
        /// on go back to passing CurrentUICulture.
        /// </summary>
        public static string RelativeDateFilterCustomRange
        {
            get
            {
                return SR.GetString("RelativeDateFilterCustomRange", System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// The key keeps the underscore from the property name. The literal
        /// "RelationalSchemaDesigner_MaximumValueText" is sent as is, with CurrentUICulture.
        /// </summary>
        public static string RelationalSchemaDesigner_MaximumValueText
        {
            get
            {
                return SR.GetString("RelationalSchemaDesigner_MaximumValueText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        public static string RelationalSchemaDesigner_MinimumValueText
        {
            get
            {
                return SR.GetString("RelationalSchemaDesigner_MinimumValueText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string CalculatedFieldParanthesisMissingError
        {
            get
            {
                return SR.GetString("CalculatedFieldParanthesisMissingError", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string CalculatedFieldParameterMissingError
        {
            get
            {
                return SR.GetString("CalculatedFieldParameterMissingError", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The authentication and provider names from here to the end are not returned as fixed
        /// text. Reading Twitter, for example, returns whatever SR.GetString("Twitter",
        /// CurrentUICulture) yields; the literal "Twitter" is only the key. Code that compares
        /// these results with hard-coded names gets the value for the current culture, which can
        /// differ from the key.
        /// </summary>
        public static string BasicHTTPAuthentication
        {
            get
            {
                return SR.GetString("BasicHTTPAuthentication", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string NoAuthentication
        {
            get
            {
                return SR.GetString("NoAuthentication", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string Azure
        {
            get
            {
                return SR.GetString("Azure", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string OAuthType
        {
            get
            {
                return SR.GetString("OAuthType", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string Twitter
        {
            get
            {
                return SR.GetString("Twitter", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string Facebook
        {
            get
            {
                return SR.GetString("Facebook", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string LinkedIn
        {
            get
            {
                return SR.GetString("LinkedIn", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string Google
        {
            get
            {
                return SR.GetString("Google", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string Yahoo
        {
            get
            {
                return SR.GetString("Yahoo", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string Instagram
        {
            get
            {
                return SR.GetString("Instagram", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string Dropbox
        {
            get
            {
                return SR.GetString("Dropbox", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string GitHub
        {
            get
            {
                return SR.GetString("GitHub", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string Salesforce
        {
            get
            {
                return SR.GetString("Salesforce", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string GetAccess
        {
            get
            {
                return SR.GetString("GetAccess", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// This is the last accessor of this part of the class. It follows the same rule: the key
        /// "ClientID" and the thread's CurrentUICulture are read on every access, and nothing is
        /// stored.
        /// </summary>
        public static string ClientID
        {
            get
            {
                return SR.GetString("ClientID", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
    }
}
