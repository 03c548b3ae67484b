/*
 * Exposes read-only static string properties, each of which passes one fixed key and
 * CultureInfo.CurrentUICulture to SR.GetString and returns that call's result unchanged. Nothing
 * is cached or kept between reads: every get repeats the call and reads the current UI culture
 * again, so the text follows whatever culture the calling thread has at that moment. The class
 * needs no setup and no call order; callers read a property wherever they need the text. The keys
 * fall into loose groups by screen or purpose, such as error titles, two families of control-type
 * names, the added-controls container menu, alert boxes and several dialog windows.
 */
using System.Globalization;
namespace DashboardApplication.Localization
{
    public static partial class ResourceWrapper
    {

        /// <summary>
        /// Every property in this class is get-only with no backing field, so there is nothing to
        /// initialize, reset or dispose, and two reads of the same property are two separate
        /// lookups.
        /// </summary>
        public static string IsLeftSelected
        {
            // CultureInfo.CurrentUICulture belongs to the calling thread and is read afresh on
            // each get. A worker thread whose UI culture was never set can therefore get text for
            // a different culture than the same property read on the main thread.
            get { return SR.GetString("IsLeftSelected", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The key is a hand-written string literal, not built from the property with nameof.
        /// Renaming the property leaves the key unchanged, and editing the literal silently changes
        /// which entry is fetched, with no compile-time check.
        /// </summary>
        public static string ErrorWhileImportingWidgetFromServer
        {
            get { return SR.GetString("ErrorWhileImportingWidgetFromServer", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// This message and the detail text below use two keys fetched by two independent calls. If
        /// the UI culture changes between reading the message and reading the detail, the two texts
        /// can come from different cultures.
        /// </summary>
        public static string PublishDashboardWarningMessage
        {
            get { return SR.GetString("PublishDashboardWarningMessage", CultureInfo.CurrentUICulture); }
        }
        public static string PublishDashboardWarningDetail
        {
            get { return SR.GetString("PublishDashboardWarningDetail", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// No formatting, trimming or fallback is applied here. If the returned text carries format
        /// placeholders, the caller must fill them, since no string.Format call appears in this
        /// class.
        /// </summary>
        public static string DashboardControlsAlertMessageEjComboBoxInvalidData
        {
            get { return SR.GetString("DashboardControlsAlertMessageEjComboBoxInvalidData", CultureInfo.CurrentUICulture); }
        }
        public static string PublishDashboardValidation
        {
            get { return SR.GetString("PublishDashboardValidation", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// This access-denied message and the detail after it form a pair like the publish warning
        /// above: separate keys, separate lookups, and the caller decides how to combine them.
        /// </summary>
        public static string PublishWindowAccessDeniedMessage
        {
            get { return SR.GetString("PublishWindowAccessDeniedMessage", CultureInfo.CurrentUICulture); }
        }
        public static string PublishWindowAccessDeniedDetail
        {
            get { return SR.GetString("PublishWindowAccessDeniedDetail", CultureInfo.CurrentUICulture); }
        }
        public static string IsRightSelected
        {
            get { return SR.GetString("IsRightSelected", CultureInfo.CurrentUICulture); }
        }
        public static string ExceptionMessage
        {
            get { return SR.GetString("ExceptionMessage", CultureInfo.CurrentUICulture); }
        }
        public static string DataConnectionAuthenticationRequired
        {
            get { return SR.GetString("DataConnectionAuthenticationRequired", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// InvalidUrlMessage is a separate key from EnterUrlMessage further down, so a prompt for a
        /// URL and the complaint about a bad one can be changed independently.
        /// </summary>
        public static string InvalidUrlMessage
        {
            get { return SR.GetString("InvalidUrlMessage", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// OneOrMoreErrorOccurredDetail, OneOrMoreErrorOccurredMessage and
        /// OneOrMoreErrorOccurredTitle belong together by name but sit apart in this class. A
        /// search for the shared prefix finds all three.
        /// </summary>
        public static string OneOrMoreErrorOccurredDetail
        {
            get { return SR.GetString("OneOrMoreErrorOccurredDetail", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The cloud-file connect error is split into three keys, Details, Message and Reason,
        /// listed here with Details first. DataAgentErrorMessage below uses the same three
        /// suffixes, so both errors can be shown through the same layout by picking the matching
        /// trio.
        /// </summary>
        public static string CloudFileConnectErrorMessageDetails
        {
            get { return SR.GetString("CloudFileConnectErrorMessageDetails", CultureInfo.CurrentUICulture); }
        }
        public static string CloudFileConnectErrorMessage
        {
            get { return SR.GetString("CloudFileConnectErrorMessage", CultureInfo.CurrentUICulture); }
        }
        public static string CloudFileConnectErrorMessageReason
        {
            get { return SR.GetString("CloudFileConnectErrorMessageReason", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The data-agent trio mirrors the cloud-file trio above key for key; changing the wording
        /// of one does not touch the other, because every key is looked up on its own.
        /// </summary>
        public static string DataAgentErrorMessageDetails
        {
            get { return SR.GetString("DataAgentErrorMessageDetails", CultureInfo.CurrentUICulture); }
        }
        public static string DataAgentErrorMessage
        {
            get { return SR.GetString("DataAgentErrorMessage", CultureInfo.CurrentUICulture); }
        }
        public static string DataAgentErrorMessageReason
        {
            get { return SR.GetString("DataAgentErrorMessageReason", CultureInfo.CurrentUICulture); }
        }
        public static string OneOrMoreErrorOccurredMessage
        {
            get { return SR.GetString("OneOrMoreErrorOccurredMessage", CultureInfo.CurrentUICulture); }
        }
        public static string PropertiesWindowHeaderTextSelectFirstItemByDefault
        {
            get { return SR.GetString("PropertiesWindowHeaderTextSelectFirstItemByDefault", CultureInfo.CurrentUICulture); }
        }
        public static string DataSourceLoadErrorMessage
        {
            get { return SR.GetString("DataSourceLoadErrorMessage", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// ControlTypeConstantsDashboardLabel and ControlTypeConstantsLabel further down are
        /// distinct keys. Editing the entry for one leaves the other as it was, so the two can show
        /// different text for the same kind of control.
        /// </summary>
        public static string ControlTypeConstantsDashboardLabel
        {
            get { return SR.GetString("ControlTypeConstantsDashboardLabel", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// ShowDetailContent and HideDetailContent are two keys for the two states of one toggle;
        /// the caller reads whichever matches the current state, and no property here switches
        /// between them.
        /// </summary>
        public static string ShowDetailContent
        {
            get { return SR.GetString("ShowDetailContent", CultureInfo.CurrentUICulture); }
        }
        public static string HideDetailContent
        {
            get { return SR.GetString("HideDetailContent", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// From here to DashboardUnsupportedFileOpenTitle most keys end in Title;
        /// MismatchUserFilter and UnableToImportUserFilterFile are the two in this run that do not.
        /// </summary>
        public static string UnknownErrorTitle
        {
            get { return SR.GetString("UnknownErrorTitle", CultureInfo.CurrentUICulture); }
        }
        public static string MismatchUserFilter
        {
            get { return SR.GetString("MismatchUserFilter", CultureInfo.CurrentUICulture); }
        }
        public static string OneOrMoreErrorOccurredTitle
        {
            get { return SR.GetString("OneOrMoreErrorOccurredTitle", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// HigherVersionTitle shares its subject with NewerVersionMessage, NewerVersionDetail and
        /// the AlertBoxOnOpeningHigherVersion keys further down, yet each is fetched by its own
        /// key.
        /// </summary>
        public static string HigherVersionTitle
        {
            get { return SR.GetString("HigherVersionTitle", CultureInfo.CurrentUICulture); }
        }
        public static string UnableToConnectServerTitle
        {
            get { return SR.GetString("UnableToConnectServerTitle", CultureInfo.CurrentUICulture); }
        }
        public static string CorruptedFileTitle
        {
            get { return SR.GetString("CorruptedFileTitle", CultureInfo.CurrentUICulture); }
        }
        public static string UnableToPublishTitle
        {
            get { return SR.GetString("UnableToPublishTitle", CultureInfo.CurrentUICulture); }
        }
        public static string PublishItemRestrictionTitle
        {
            get { return SR.GetString("PublishItemRestrictionTitle", CultureInfo.CurrentUICulture); }
        }
        public static string DashboardServiceErrorTitle
        {
            get { return SR.GetString("DashboardServiceErrorTitle", CultureInfo.CurrentUICulture); }
        }
        public static string UnableToOpenFileTitle
        {
            get { return SR.GetString("UnableToOpenFileTitle", CultureInfo.CurrentUICulture); }
        }
        public static string UnableToImportTitle
        {
            get { return SR.GetString("UnableToImportTitle", CultureInfo.CurrentUICulture); }
        }
        public static string UnableToImportUserFilterFile
        {
            get { return SR.GetString("UnableToImportUserFilterFile", CultureInfo.CurrentUICulture); }
        }
        public static string LinkErrorTitle
        {
            get { return SR.GetString("LinkErrorTitle", CultureInfo.CurrentUICulture); }
        }
        public static string ConnectionErrorTitle
        {
            get { return SR.GetString("ConnectionErrorTitle", CultureInfo.CurrentUICulture); }
        }
        public static string UnableToLinkTitle
        {
            get { return SR.GetString("UnableToLinkTitle", CultureInfo.CurrentUICulture); }
        }
        public static string DashboardAssemblyMissingTitle
        {
            get { return SR.GetString("DashboardAssemblyMissingTitle", CultureInfo.CurrentUICulture); }
        }
        public static string InvalidWidgetTitle
        {
            get { return SR.GetString("InvalidWidgetTitle", CultureInfo.CurrentUICulture); }
        }
        public static string DashboardUnsupportedFileOpenTitle
        {
            get { return SR.GetString("DashboardUnsupportedFileOpenTitle", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// ImportDashboardBrowsePath is fetched by the same culture-dependent lookup as every other
        /// property here. Whatever it holds can differ from one UI culture to the next.
        /// </summary>
        public static string ImportDashboardBrowsePath
        {
            get { return SR.GetString("ImportDashboardBrowsePath", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsDashboardImage
        {
            get { return SR.GetString("ControlTypeConstantsDashboardImage", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// ExtractingDataFromDataSource and MovingDataToSqliteForInternalPurpose are independent
        /// keys; each read returns the text for the culture current at that call.
        /// </summary>
        public static string ExtractingDataFromDataSource
        {
            get { return SR.GetString("ExtractingDataFromDataSource", CultureInfo.CurrentUICulture); }
        }
        public static string MovingDataToSqliteForInternalPurpose
        {
            get { return SR.GetString("MovingDataToSqliteForInternalPurpose", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsDashboardEjGrid
        {
            get { return SR.GetString("ControlTypeConstantsDashboardEjGrid", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The five Image keys from here to ImageURI are fetched independently. ImageBindingOptions
        /// is one key, and ImageBinaryArray and ImageURI are separate keys of their own, not parts
        /// of it.
        /// </summary>
        public static string ImageBindingOptions
        {
            get { return SR.GetString("ImageBindingOptions", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// Despite the word Pattern in the name, this value comes from the culture-dependent lookup
        /// like the rest. Any caller that uses it as a pattern gets whatever the entry for the
        /// current UI culture contains, not a constant fixed in code.
        /// </summary>
        public static string ImageURIPattern
        {
            get { return SR.GetString("ImageURIPattern", CultureInfo.CurrentUICulture); }
        }
        public static string ImagePlaceHolder
        {
            get { return SR.GetString("ImagePlaceHolder", CultureInfo.CurrentUICulture); }
        }
        public static string ImageBinaryArray
        {
            get { return SR.GetString("ImageBinaryArray", CultureInfo.CurrentUICulture); }
        }
        public static string ImageURI
        {
            get { return SR.GetString("ImageURI", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The ControlTypeConstantsDashboard keys form one family and the ControlTypeConstants keys
        /// without Dashboard, starting at ControlTypeConstantsImage, form another. The Dashboard
        /// family covers Label, Image, PivotGrid and sixteen Ej types.
        /// </summary>
        public static string ControlTypeConstantsDashboardEjChart
        {
            get { return SR.GetString("ControlTypeConstantsDashboardEjChart", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsDashboardEjComparisonChart
        {
            get { return SR.GetString("ControlTypeConstantsDashboardEjComparisonChart", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsDashboardEjProportionChart
        {
            get { return SR.GetString("ControlTypeConstantsDashboardEjProportionChart", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// EnterUrlMessage is fetched apart from InvalidUrlMessage above, so the two texts can
        /// diverge.
        /// </summary>
        public static string EnterUrlMessage
        {
            get { return SR.GetString("EnterUrlMessage", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsDashboardEjRangeSlider
        {
            get { return SR.GetString("ControlTypeConstantsDashboardEjRangeSlider", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsDashboardEjDrillChart
        {
            get { return SR.GetString("ControlTypeConstantsDashboardEjDrillChart", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsDashboardEjTreeMap
        {
            get { return SR.GetString("ControlTypeConstantsDashboardEjTreeMap", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsDashboardEjBubbleMap
        {
            get { return SR.GetString("ControlTypeConstantsDashboardEjBubbleMap", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsDashboardEjChoroplethMap
        {
            get { return SR.GetString("ControlTypeConstantsDashboardEjChoroplethMap", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsDashboardEjGauge
        {
            get { return SR.GetString("ControlTypeConstantsDashboardEjGauge", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// ControlTypeConstantsDashboardEjFilterComboBox is a different key from
        /// ControlTypeConstantsEjFilterComboBox and from
        /// DashboardControlsAlertMessageEjComboBoxInvalidData near the top; all three are looked up
        /// separately.
        /// </summary>
        public static string ControlTypeConstantsDashboardEjFilterComboBox
        {
            get { return SR.GetString("ControlTypeConstantsDashboardEjFilterComboBox", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsDashboardEjCard
        {
            get { return SR.GetString("ControlTypeConstantsDashboardEjCard", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsDashboardEjRangeNavigator
        {
            get { return SR.GetString("ControlTypeConstantsDashboardEjRangeNavigator", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsDashboardEjDatePicker
        {
            get { return SR.GetString("ControlTypeConstantsDashboardEjDatePicker", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsDashboardEjCheckBox
        {
            get { return SR.GetString("ControlTypeConstantsDashboardEjCheckBox", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsDashboardEjListBox
        {
            get { return SR.GetString("ControlTypeConstantsDashboardEjListBox", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// PivotGrid appears in both families without the Ej part, as
        /// ControlTypeConstantsDashboardPivotGrid here and ControlTypeConstantsPivotGrid below.
        /// Code that builds keys by inserting Ej before the type name would not match these two.
        /// </summary>
        public static string ControlTypeConstantsDashboardPivotGrid
        {
            get { return SR.GetString("ControlTypeConstantsDashboardPivotGrid", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// AlertForInvalidUserFilterName is only a message; this class runs no check on a user
        /// filter name, so whatever validation triggers the message happens elsewhere.
        /// </summary>
        public static string AlertForInvalidUserFilterName
        {
            get { return SR.GetString("AlertForInvalidUserFilterName", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// Here the family without Dashboard starts. It lists Image before Label, the reverse of
        /// the Dashboard family, which only matters to anyone comparing the two lists by position.
        /// </summary>
        public static string ControlTypeConstantsImage
        {
            get { return SR.GetString("ControlTypeConstantsImage", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsLabel
        {
            get { return SR.GetString("ControlTypeConstantsLabel", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsEjChart
        {
            get { return SR.GetString("ControlTypeConstantsEjChart", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsEjComparisonChart
        {
            get { return SR.GetString("ControlTypeConstantsEjComparisonChart", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsEjProportionChart
        {
            get { return SR.GetString("ControlTypeConstantsEjProportionChart", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsEjGrid
        {
            get { return SR.GetString("ControlTypeConstantsEjGrid", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsEjRangeSlider
        {
            get { return SR.GetString("ControlTypeConstantsEjRangeSlider", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsEjDrillChart
        {
            get { return SR.GetString("ControlTypeConstantsEjDrillChart", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsEjTreeMap
        {
            get { return SR.GetString("ControlTypeConstantsEjTreeMap", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsEjBubbleMap
        {
            get { return SR.GetString("ControlTypeConstantsEjBubbleMap", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsEjChoroplethMap
        {
            get { return SR.GetString("ControlTypeConstantsEjChoroplethMap", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsEjGauge
        {
            get { return SR.GetString("ControlTypeConstantsEjGauge", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsEjFilterComboBox
        {
            get { return SR.GetString("ControlTypeConstantsEjFilterComboBox", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// EjBulletGraph, EjLinearGauge, EjTagCloud and EjRadioButton exist only in this family. A
        /// lookup that maps a type here to its Dashboard-prefixed twin would find no property for
        /// these four. For example, ControlTypeConstantsEjTagCloud has no
        /// ControlTypeConstantsDashboardEjTagCloud.
        /// </summary>
        public static string ControlTypeConstantsEjBulletGraph
        {
            get { return SR.GetString("ControlTypeConstantsEjBulletGraph", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsEjLinearGauge
        {
            get { return SR.GetString("ControlTypeConstantsEjLinearGauge", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsEjCard
        {
            get { return SR.GetString("ControlTypeConstantsEjCard", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsEjRangeNavigator
        {
            get { return SR.GetString("ControlTypeConstantsEjRangeNavigator", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsEjTagCloud
        {
            get { return SR.GetString("ControlTypeConstantsEjTagCloud", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsEjDatePicker
        {
            get { return SR.GetString("ControlTypeConstantsEjDatePicker", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsEjCheckBox
        {
            get { return SR.GetString("ControlTypeConstantsEjCheckBox", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsEjListBox
        {
            get { return SR.GetString("ControlTypeConstantsEjListBox", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsEjRadioButton
        {
            get { return SR.GetString("ControlTypeConstantsEjRadioButton", CultureInfo.CurrentUICulture); }
        }
        public static string ControlTypeConstantsPivotGrid
        {
            get { return SR.GetString("ControlTypeConstantsPivotGrid", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The separator comes back as a string from the culture-dependent lookup, not as a fixed
        /// char. If the entries differ by culture, a file written under one UI culture and read
        /// under another would get different separators from this property.
        /// </summary>
        public static string CsvSeparatorSymbol
        {
            get { return SR.GetString("CsvSeparatorSymbol", CultureInfo.CurrentUICulture); }
        }
        public static string DataConnectionOpen
        {
            get { return SR.GetString("DataConnectionOpen", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// DataConnectionAuthenticationMessage sits apart from DataConnectionAuthenticationRequired
        /// near the top; the two are separate keys read by separate calls.
        /// </summary>
        public static string DataConnectionAuthenticationMessage
        {
            get { return SR.GetString("DataConnectionAuthenticationMessage", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The license link text is fetched like any other string, so the link shown can differ by
        /// UI culture if the entries do.
        /// </summary>
        public static string AboutWindowLicenseLink
        {
            get { return SR.GetString("AboutWindowLicenseLink", CultureInfo.CurrentUICulture); }
        }
        public static string AboutWindowVersion
        {
            get { return SR.GetString("AboutWindowVersion", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// AccountKeyShouldNotEmpty and AccountNameShouldNotEmpty supply only the message text.
        /// Nothing here tests whether a key or name is empty.
        /// </summary>
        public static string AccountKeyShouldNotEmpty
        {
            get { return SR.GetString("AccountKeyShouldNotEmpty", CultureInfo.CurrentUICulture); }
        }
        public static string AccountNameShouldNotEmpty
        {
            get { return SR.GetString("AccountNameShouldNotEmpty", CultureInfo.CurrentUICulture); }
        }
        public static string AddButton
        {
            get { return SR.GetString("AddButton", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// OkGotItButton and AddButton are plain button captions, read at the moment a button is
        /// built or refreshed; a caption read once and stored elsewhere will not follow a later
        /// culture change.
        /// </summary>
        public static string OkGotItButton
        {
            get { return SR.GetString("OkGotItButton", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The AddedControlsContainer keys run from here to AddedControlsContainerWidgetsIcon.
        /// Several end in Icon or ToolTip and are fetched the same way as captions, so each holds
        /// whatever the entry for the current culture contains.
        /// </summary>
        public static string AddedControlsContainerAddDataSourceToolTip
        {
            get { return SR.GetString("AddedControlsContainerAddDataSourceToolTip", CultureInfo.CurrentUICulture); }
        }
        public static string AddedControlsContainerAddDashboardToolTip
        {
            get { return SR.GetString("AddedControlsContainerAddDashboardToolTip", CultureInfo.CurrentUICulture); }
        }
        public static string AddedControlsContainerPaste
        {
            get { return SR.GetString("AddedControlsContainerPaste", CultureInfo.CurrentUICulture); }
        }
        public static string AddedControlsContainerDataSourcesIcon
        {
            get { return SR.GetString("AddedControlsContainerDataSourcesIcon", CultureInfo.CurrentUICulture); }
        }
        public static string AddedControlsContainerDashboardsIcon
        {
            get { return SR.GetString("AddedControlsContainerDashboardsIcon", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// Delete, DeleteDataSources, DeleteDashboard and DeleteWidget are four separate keys. The
        /// caller picks the one that fits the item under the menu; this class does not choose
        /// between them.
        /// </summary>
        public static string AddedControlsContainerDelete
        {
            get { return SR.GetString("AddedControlsContainerDelete", CultureInfo.CurrentUICulture); }
        }
        public static string AddedControlsContainerDeleteDataSources
        {
            get { return SR.GetString("AddedControlsContainerDeleteDataSources", CultureInfo.CurrentUICulture); }
        }
        public static string AddedControlsContainerDeleteDashboard
        {
            get { return SR.GetString("AddedControlsContainerDeleteDashboard", CultureInfo.CurrentUICulture); }
        }
        public static string AddedControlsContainerViewData
        {
            get { return SR.GetString("AddedControlsContainerViewData", CultureInfo.CurrentUICulture); }
        }
        public static string AddedControlsContainerDeleteWidget
        {
            get { return SR.GetString("AddedControlsContainerDeleteWidget", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// AddedControlsContainerDuplicateIcon and AddedControlsContainerDashboardDuplicateIcon are
        /// distinct keys, so the generic and dashboard duplicate icons can differ.
        /// </summary>
        public static string AddedControlsContainerDuplicate
        {
            get { return SR.GetString("AddedControlsContainerDuplicate", CultureInfo.CurrentUICulture); }
        }
        public static string AddedControlsContainerDuplicateIcon
        {
            get { return SR.GetString("AddedControlsContainerDuplicateIcon", CultureInfo.CurrentUICulture); }
        }
        public static string AddedControlsContainerDashboardDuplicateIcon
        {
            get { return SR.GetString("AddedControlsContainerDashboardDuplicateIcon", CultureInfo.CurrentUICulture); }
        }
        public static string AddedControlsContainerEdit
        {
            get { return SR.GetString("AddedControlsContainerEdit", CultureInfo.CurrentUICulture); }
        }
        public static string AddedControlsContainerEditDataSource
        {
            // Here the key is spelled AddedControlsContainerEditDatasource, with a lowercase s in
            // Datasource, while the property is named AddedControlsContainerEditDataSource. The
            // key must stay exactly as written whenever the property is renamed or the resource
            // entry is edited.
            get { return SR.GetString("AddedControlsContainerEditDatasource", CultureInfo.CurrentUICulture); }
        }
        public static string AddedControlsContainerEditDashboardToolTip
        {
            get { return SR.GetString("AddedControlsContainerEditDashboardToolTip", CultureInfo.CurrentUICulture); }
        }
        public static string AddedControlsContainerExpandIcon
        {
            get { return SR.GetString("AddedControlsContainerExpandIcon", CultureInfo.CurrentUICulture); }
        }
        public static string AddedControlsContainerImport
        {
            get { return SR.GetString("AddedControlsContainerImport", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// FileImportAsDatasource sits inside the AddedControlsContainer run but does not carry
        /// that prefix. A search by prefix alone will miss it.
        /// </summary>
        public static string FileImportAsDatasource
        {
            get { return SR.GetString("FileImportAsDatasource", CultureInfo.CurrentUICulture); }
        }
        public static string AddedControlsContainerImportDashboardToolTip
        {
            get { return SR.GetString("AddedControlsContainerImportDashboardToolTip", CultureInfo.CurrentUICulture); }
        }
        public static string AddedControlsContainerImportIcon
        {
            get { return SR.GetString("AddedControlsContainerImportIcon", CultureInfo.CurrentUICulture); }
        }
        public static string AddedControlsContainerImportWidget
        {
            get { return SR.GetString("AddedControlsContainerImportWidget", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// AddedControlsContainerLinkedDashboardTooltip spells Tooltip with a lowercase t, unlike
        /// the other ToolTip keys, and key and property name agree here, so a search for ToolTip
        /// that matches case will not find it.
        /// </summary>
        public static string AddedControlsContainerLinkedDashboardTooltip
        {
            get { return SR.GetString("AddedControlsContainerLinkedDashboardTooltip", CultureInfo.CurrentUICulture); }
        }
        public static string AddedControlsContainerImportCustomWidget
        {
            get { return SR.GetString("AddedControlsContainerImportCustomWidget", CultureInfo.CurrentUICulture); }
        }
        public static string AddedControlsContainerRename
        {
            get { return SR.GetString("AddedControlsContainerRename", CultureInfo.CurrentUICulture); }
        }
        public static string AddedControlsContainerRenameIcon
        {
            get { return SR.GetString("AddedControlsContainerRenameIcon", CultureInfo.CurrentUICulture); }
        }
        public static string AddedControlsContainerRenameWidget
        {
            get { return SR.GetString("AddedControlsContainerRenameWidget", CultureInfo.CurrentUICulture); }
        }
        public static string AddedControlsContainerWidgetsIcon
        {
            get { return SR.GetString("AddedControlsContainerWidgetsIcon", CultureInfo.CurrentUICulture); }
        }
        public static string AddedExcelWorkbookNoColumn
        {
            get { return SR.GetString("AddedExcelWorkbookNoColumn", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// AlertAbort, AlertWaiting and AlertBoxError start a run of generic alert strings;
        /// AlertBoxWarning and AlertBoxInformationNoData follow further down as separate keys.
        /// </summary>
        public static string AlertAbort
        {
            get { return SR.GetString("AlertAbort", CultureInfo.CurrentUICulture); }
        }
        public static string AlertWaiting
        {
            get { return SR.GetString("AlertWaiting", CultureInfo.CurrentUICulture); }
        }
        public static string AlertBoxError
        {
            get { return SR.GetString("AlertBoxError", CultureInfo.CurrentUICulture); }
        }
        public static string AlertBoxInstallMicrosoftAccessDatabaseEngine
        {
            get { return SR.GetString("AlertBoxInstallMicrosoftAccessDatabaseEngine", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// NewerVersionMessage and NewerVersionDetail form a message/detail pair read by two calls,
        /// like the other pairs in this class.
        /// </summary>
        public static string NewerVersionMessage
        {
            get { return SR.GetString("NewerVersionMessage", CultureInfo.CurrentUICulture); }
        }
        public static string NewerVersionDetail
        {
            get { return SR.GetString("NewerVersionDetail", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The higher-version alert has three keys: a base one and variants ending in DataSource
        /// and Widget. The caller picks by the kind of item being opened; for a widget it reads
        /// AlertBoxOnOpeningHigherVersionWidget.
        /// </summary>
        public static string AlertBoxOnOpeningHigherVersion
        {
            get { return SR.GetString("AlertBoxOnOpeningHigherVersion", CultureInfo.CurrentUICulture); }
        }
        public static string AlertBoxOnOpeningHigherVersionDataSource
        {
            get { return SR.GetString("AlertBoxOnOpeningHigherVersionDataSource", CultureInfo.CurrentUICulture); }
        }
        public static string AlertBoxOnOpeningHigherVersionWidget
        {
            get { return SR.GetString("AlertBoxOnOpeningHigherVersionWidget", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The four invalid-user-filter keys form a two-by-two grid: with or without Operation, and
        /// with or without Detail. For example, a caller wanting the long form of an operation
        /// problem reads AlertBoxOnOpeningInvalidUserFilterOperationDetail.
        /// </summary>
        public static string AlertBoxOnOpeningInvalidUserFilter
        {
            get { return SR.GetString("AlertBoxOnOpeningInvalidUserFilter", CultureInfo.CurrentUICulture); }
        }
        public static string AlertBoxOnOpeningInvalidUserFilterOperation
        {
            get { return SR.GetString("AlertBoxOnOpeningInvalidUserFilterOperation", CultureInfo.CurrentUICulture); }
        }
        public static string AlertBoxOnOpeningInvalidUserFilterDetail
        {
            get { return SR.GetString("AlertBoxOnOpeningInvalidUserFilterDetail", CultureInfo.CurrentUICulture); }
        }
        public static string AlertBoxOnOpeningInvalidUserFilterOperationDetail
        {
            get { return SR.GetString("AlertBoxOnOpeningInvalidUserFilterOperationDetail", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// AlertBoxUpgradeDecisionOnSaving is read on its own; nothing in this class ties it to the
        /// higher-version keys above.
        /// </summary>
        public static string AlertBoxUpgradeDecisionOnSaving
        {
            get { return SR.GetString("AlertBoxUpgradeDecisionOnSaving", CultureInfo.CurrentUICulture); }
        }
        public static string AlertBoxWarning
        {
            get { return SR.GetString("AlertBoxWarning", CultureInfo.CurrentUICulture); }
        }
        public static string AlertBoxInformationNoData
        {
            get { return SR.GetString("AlertBoxInformationNoData", CultureInfo.CurrentUICulture); }
        }
        public static string ApplyButton
        {
            get { return SR.GetString("ApplyButton", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The three ArithmeticValueWindow keys, EnterValueText, Title and ValueText, each come
        /// from a separate lookup, so a window showing all three makes three calls.
        /// </summary>
        public static string ArithmeticValueWindowEnterValueText
        {
            get { return SR.GetString("ArithmeticValueWindowEnterValueText", CultureInfo.CurrentUICulture); }
        }
        public static string ArithmeticValueWindowTitle
        {
            get { return SR.GetString("ArithmeticValueWindowTitle", CultureInfo.CurrentUICulture); }
        }
        public static string ArithmeticValueWindowValueText
        {
            get { return SR.GetString("ArithmeticValueWindowValueText", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The AuthenticationSettingsWindow keys cover the button text, the type label, the three
        /// type choices Embedded, Impersonate and Prompt, and the window title. Adding a fourth
        /// choice needs a new key and a new property here.
        /// </summary>
        public static string AuthenticationSettingsWindowAuthenticationButtonText
        {
            get { return SR.GetString("AuthenticationSettingsWindowAuthenticationButtonText", CultureInfo.CurrentUICulture); }
        }
        public static string AuthenticationSettingsWindowAuthenticationType
        {
            get { return SR.GetString("AuthenticationSettingsWindowAuthenticationType", CultureInfo.CurrentUICulture); }
        }
        public static string AuthenticationSettingsWindowAuthenticationTypeEmbedded
        {
            get { return SR.GetString("AuthenticationSettingsWindowAuthenticationTypeEmbedded", CultureInfo.CurrentUICulture); }
        }
        public static string AuthenticationSettingsWindowAuthenticationTypeImpersonate
        {
            get { return SR.GetString("AuthenticationSettingsWindowAuthenticationTypeImpersonate", CultureInfo.CurrentUICulture); }
        }
        public static string AuthenticationSettingsWindowAuthenticationTypePrompt
        {
            get { return SR.GetString("AuthenticationSettingsWindowAuthenticationTypePrompt", CultureInfo.CurrentUICulture); }
        }
        public static string AuthenticationSettingsWindowTitle
        {
            get { return SR.GetString("AuthenticationSettingsWindowTitle", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The five AxisElementBox alert keys cover aggregation expressions, raw data, dimensions,
        /// trends and aggregation over raw data. The caller chooses which to show; this class holds
        /// only the strings.
        /// </summary>
        public static string AxisElementBoxAggregationExpressionAlertMessage
        {
            get { return SR.GetString("AxisElementBoxAggregationExpressionAlertMessage", CultureInfo.CurrentUICulture); }
        }
        public static string AxisElementBoxRawDataAlertMessage
        {
            get { return SR.GetString("AxisElementBoxRawDataAlertMessage", CultureInfo.CurrentUICulture); }
        }
        public static string AxisElementBoxDimensionAlertMessage
        {
            get { return SR.GetString("AxisElementBoxDimensionAlertMessage", CultureInfo.CurrentUICulture); }
        }
        public static string AxisElementBoxTrendAlertMessage
        {
            get { return SR.GetString("AxisElementBoxTrendAlertMessage", CultureInfo.CurrentUICulture); }
        }
        public static string AxisElementBoxAggregationAlertMessageForRawData
        {
            // AxisElementBoxAggregationAlertMessageForRawData is a separate key from
            // AxisElementBoxRawDataAlertMessage above. Changing the wording of one leaves the
            // other unchanged.
            get { return SR.GetString("AxisElementBoxAggregationAlertMessageForRawData", CultureInfo.CurrentUICulture); }
        }
    }
}
