/*
 * Exposes a flat set of read-only static string properties for scheduler, schema, sorting, server,
 * table, toolbar and toolbox captions, keywords, messages and tooltips. Every getter passes one
 * fixed key literal and CultureInfo.CurrentUICulture to SR.GetString and returns whatever that
 * call returns, with no caching, checks or fallback of its own. The culture is read at each
 * access, so the text follows the calling thread's UI culture at that moment. A caller that stores
 * a returned string keeps the text for the culture that was current when it read the property. The
 * properties share no state and need no particular call order.
 */
using System.Globalization;

namespace DashboardApplication.Localization
{
    public static partial class ResourceWrapper
    {
		#region ResourceWrapper

        /// <summary>
        /// Each key literal here is the only link between a property and the entry SR.GetString is
        /// asked for. In all but two entries the literal matches the property name exactly, so a
        /// text search for either finds both. The two exceptions are marked where they occur.
        /// Renaming a property leaves its key unchanged, and editing a literal changes which entry
        /// is requested.
        /// </summary>
        public static string SchedulerWindowRecursTuesday
        {
            // CultureInfo.CurrentUICulture is evaluated on every get, not once when the type is
            // first used. Changing the thread's UI culture therefore affects the next read of any
            // property here, without a reset or reload of this class. A string read earlier is not
            // updated.
            get { return SR.GetString("SchedulerWindowRecursTuesday", CultureInfo.CurrentUICulture); }
        }
        public static string SchedulerWindowRecursWednesday
        {
            get { return SR.GetString("SchedulerWindowRecursWednesday", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The weeks caption sits among the weekday captions but has its own key. Adding a weekday
        /// or a recurrence unit means adding both a property here and a key that SR.GetString can
        /// be given.
        /// </summary>
        public static string SchedulerWindowRecursWeeks
        {
            get { return SR.GetString("SchedulerWindowRecursWeeks", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The daily, monthly, weekly and yearly captions are four independent getters. Nothing
        /// here ties them to an enum, an index or an order, so any list that shows them sets its
        /// own order and mapping.
        /// </summary>
        public static string SchedulerWindowSchedulerTypeDaily
        {
            get { return SR.GetString("SchedulerWindowSchedulerTypeDaily", CultureInfo.CurrentUICulture); }
        }
        public static string SchedulerWindowSchedulerTypeMonthly
        {
            get { return SR.GetString("SchedulerWindowSchedulerTypeMonthly", CultureInfo.CurrentUICulture); }
        }
        public static string SchedulerWindowSchedulerTypeWeekly
        {
            get { return SR.GetString("SchedulerWindowSchedulerTypeWeekly", CultureInfo.CurrentUICulture); }
        }
        public static string SchedulerWindowSchedulerTypeYearly
        {
            get { return SR.GetString("SchedulerWindowSchedulerTypeYearly", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The start-date and type captions for the scheduler window follow the same pattern. Each
        /// read makes a fresh call, so there is no value to invalidate after a culture change.
        /// </summary>
        public static string SchedulerWindowStartsOn
        {
            get { return SR.GetString("SchedulerWindowStartsOn", CultureInfo.CurrentUICulture); }
        }
        public static string SchedulerWindowType
        {
            get { return SR.GetString("SchedulerWindowType", CultureInfo.CurrentUICulture); }
        }     
        /// <summary>
        /// The key keeps the lower-case "row" in "CheckrowCount". The literal is passed as written,
        /// so changing its casing here would send a different key to SR.GetString, even if the
        /// property name stayed the same.
        /// </summary>
        public static string ScheduleSettingsAutoRefreshCheckrowCount
        {
            get { return SR.GetString("ScheduleSettingsAutoRefreshCheckrowCount", CultureInfo.CurrentUICulture); }
        }
        public static string ScheduleSettingsAutoRefreshContent
        {
            get { return SR.GetString("ScheduleSettingsAutoRefreshContent", CultureInfo.CurrentUICulture); }
        }
        public static string ScheduleSettingsHours
        {
            get { return SR.GetString("ScheduleSettingsHours", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The live-data content text and its tooltip on the next property use separate keys. Code
        /// that shows a caption with its tooltip must read both properties, and the two texts can
        /// change independently.
        /// </summary>
        public static string ScheduleSettingsLiveDataContent
        {
            get { return SR.GetString("ScheduleSettingsLiveDataContent", CultureInfo.CurrentUICulture); }
        }
        public static string ScheduleSettingsLiveDataContentTooltip
        {
            get { return SR.GetString("ScheduleSettingsLiveDataContentTooltip", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The seconds, time and title texts differ from each other only by key. The stray space
        /// before each opening brace has no effect on the compiled property.
        /// </summary>
        public static string ScheduleSettingsSecondsText 
        {
            get { return SR.GetString("ScheduleSettingsSecondsText", CultureInfo.CurrentUICulture); }
        }
        public static string ScheduleSettingsTimeText 
        {
            get { return SR.GetString("ScheduleSettingsTimeText", CultureInfo.CurrentUICulture); }
        }
        public static string ScheduleSettingsTitle 
        {
            get { return SR.GetString("ScheduleSettingsTitle", CultureInfo.CurrentUICulture); }
        }
		/// <summary>
		/// The dashboard and widget-basis texts for the schedule settings are separate keys. A
		/// screen that switches between the two modes must pick the matching property itself,
		/// because no logic here chooses between them.
		/// </summary>
		public static string ScheduleSettingsDashboard 
        {
            get { return SR.GetString("ScheduleSettingsDashboard", CultureInfo.CurrentUICulture); }
        }
		public static string ScheduleSettingsWidgetBasisContent
        {
            get { return SR.GetString("ScheduleSettingsWidgetBasisContent", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The set-timer and apply-timer button captions are two entries. Reusing one for both
        /// buttons would show the same text on each.
        /// </summary>
        public static string ScheduleSettingsSetTimerButton
        {
            get { return SR.GetString("ScheduleSettingsSetTimerButton", CultureInfo.CurrentUICulture); }
        }
        public static string ScheduleSettingsApplyTimerButton
        {
            get { return SR.GetString("ScheduleSettingsApplyTimerButton", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The schema alert message is read like every other property here, through the current UI
        /// culture. Its result is only as current as the moment the caller reads it.
        /// </summary>
        public static string SchemaUncheckAlertMessage
        {
            get { return SR.GetString("SchemaUncheckAlertMessage", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// This property name ends in "Subtext", but the key passed on the next getter is
        /// "SchemaDesignerContextMenuSubText", with a capital T. A search for the property name
        /// will not match the key. Any change to the key must be made in the literal, not by
        /// renaming the property.
        /// </summary>
        public static string SchemaDesignerContextMenuSubtext
        {
            get { return SR.GetString("SchemaDesignerContextMenuSubText", CultureInfo.CurrentUICulture); }
        }
        public static string SecondaryYAxisFormattingTooltip
        {
            get { return SR.GetString("SecondaryYAxisFormattingTooltip", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// Punctuation such as this semicolon, and Space and Tab further down, comes through the
        /// same culture-aware call rather than a constant. Callers that join items with it get
        /// whatever text that call returns for the current UI culture.
        /// </summary>
        public static string Semicolon
        {
            get { return SR.GetString("Semicolon", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The four server-connection messages (not connected, file login, log-on, and the widget
        /// log-on variant) use distinct keys. Editing the text behind one has no effect on the
        /// others.
        /// </summary>
        public static string ServerNotConnected
        {
            get { return SR.GetString("ServerNotConnected", CultureInfo.CurrentUICulture); }
        }
        public static string ServerFileLogin
        {
            get { return SR.GetString("ServerFileLogin", CultureInfo.CurrentUICulture); }
        }
        public static string ServerNotConnectedLogOn
        {
            get { return SR.GetString("ServerNotConnectedLogOn", CultureInfo.CurrentUICulture); }
        }
        public static string ServerNotConnectedLogOnWidget
        {
            get { return SR.GetString("ServerNotConnectedLogOnWidget", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The select-all and sorting captions (sort by, order, alphabetical, ascending,
        /// descending, by fields, manual) are independent entries. Nothing here maps them to sort
        /// directions or modes, so callers own that mapping.
        /// </summary>
        public static string ShowSelectAll
        {
            get { return SR.GetString("ShowSelectAll", CultureInfo.CurrentUICulture); }
        }
        public static string SortBy
        {
            get { return SR.GetString("SortBy", CultureInfo.CurrentUICulture); }
        }
        public static string SortOrder
        {
            get { return SR.GetString("SortOrder", CultureInfo.CurrentUICulture); }
        }
        public static string SortAlphabetically
        {
            get { return SR.GetString("SortAlphabetically", CultureInfo.CurrentUICulture); }
        }
        public static string SortAscending
        {
            get { return SR.GetString("SortAscending", CultureInfo.CurrentUICulture); }
        }
        public static string SortDescending
        {
            get { return SR.GetString("SortDescending", CultureInfo.CurrentUICulture); }
        }
        public static string SortByFields
        {
            get { return SR.GetString("SortByFields", CultureInfo.CurrentUICulture); }
        }
        public static string SortManually
        {
            get { return SR.GetString("SortManually", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The property name ends in "Message", but the key on the next getter ends in "Msg". Like
        /// the schema subtext entry, the name and the key differ, so the key cannot be derived from
        /// the property name.
        /// </summary>
        public static string SparkExceptionFriendlyAlertMessage
        {
            get { return SR.GetString("SparkExceptionFriendlyAlertMsg", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// Space is fetched rather than written as a literal character. Code that concatenates
        /// captions with it depends on the text returned for the current culture.
        /// </summary>
        public static string Space
        {
            get { return SR.GetString("Space", CultureInfo.CurrentUICulture); }
        }
        public static string SqlServerNameError
        {
            get { return SR.GetString("SqlServerNameError", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// String1 follows the same pattern as the rest: its literal equals its name. Renaming it
        /// without updating the literal keeps reading the same entry.
        /// </summary>
        public static string String1
        {
            get { return SR.GetString("String1", CultureInfo.CurrentUICulture); }
        }
        public static string SummaryData
        {
            get { return SR.GetString("SummaryData", CultureInfo.CurrentUICulture); }
        }
        public static string SwitchToServerMode
        {
            get { return SR.GetString("SwitchToServerMode", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// Tab, like Semicolon and Space, is a separator-like value that is looked up on each read
        /// instead of cached. Repeated use in a loop makes one SR.GetString call per read.
        /// </summary>
        public static string Tab
        {
            get { return SR.GetString("Tab", CultureInfo.CurrentUICulture); }
        }
        public static string TabHeaderAdvancedTabItem
        {
            get { return SR.GetString("TabHeaderAdvancedTabItem", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The table-exists message and the field-exists message on
        /// TableSchemaViewFieldAlreadyExist use different wording in their keys, singular "Exist"
        /// versus "Exists". Each literal must stay exactly as written to reach its own entry.
        /// </summary>
        public static string TableAlreadyExists
        {
            get { return SR.GetString("TableAlreadyExists", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The add and delete tooltips for table relations are separate keys. A control offering
        /// both actions reads each property once per display.
        /// </summary>
        public static string TableRelationAddTooltip
        {
            get { return SR.GetString("TableRelationAddTooltip", CultureInfo.CurrentUICulture); }
        }
        public static string TableRelationDeleteTooltip
        {
            get { return SR.GetString("TableRelationDeleteTooltip", CultureInfo.CurrentUICulture); }
        }
        public static string TableSchemaViewFieldAlreadyExist
        {
            get { return SR.GetString("TableSchemaViewFieldAlreadyExist", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The connection-test success text is returned as is. Any formatting or substitution is up
        /// to the caller, since this getter adds nothing to the result.
        /// </summary>
        public static string TestConnectionSucceed
        {
            get { return SR.GetString("TestConnectionSucceed", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The toolbar button and header texts that follow are one getter per key. None is shared
        /// between headers, so changing the legend header text does not affect the master-filter
        /// header.
        /// </summary>
        public static string ToolBarButtonTextAssignData
        {
            get { return SR.GetString("ToolBarButtonTextAssignData", CultureInfo.CurrentUICulture); }
        }
        public static string ToolBarHeaderTextAllowSort
        {
            get { return SR.GetString("ToolBarHeaderTextAllowSort", CultureInfo.CurrentUICulture); }
        }
        public static string ToolBarHeaderTextEnableDateRange
        {
            get { return SR.GetString("ToolBarHeaderTextEnableDateRange", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The ignore-global-filter and ignore-master-filter headers are distinct entries from the
        /// plain master-filter header further down. A header that toggles between states must read
        /// the matching property for each state.
        /// </summary>
        public static string ToolBarHeaderTextIgnoreGlobalFilter
        {
            get { return SR.GetString("ToolBarHeaderTextIgnoreGlobalFilter", CultureInfo.CurrentUICulture); }
        }
        public static string ToolBarHeaderTextIgnoreMasterFilter
        {
            get { return SR.GetString("ToolBarHeaderTextIgnoreMasterFilter", CultureInfo.CurrentUICulture); }
        }
        public static string ToolBarHeaderTextLegend
        {
            get { return SR.GetString("ToolBarHeaderTextLegend", CultureInfo.CurrentUICulture); }
        }
        public static string ToolBarHeaderTextMasterFilter
        {
            get { return SR.GetString("ToolBarHeaderTextMasterFilter", CultureInfo.CurrentUICulture); }
        }
        public static string ToolBarHeaderTextPropertyPath
        {
            get { return SR.GetString("ToolBarHeaderTextPropertyPath", CultureInfo.CurrentUICulture); }
        }
        public static string ToolBarHeaderTextShapeData
        {
            get { return SR.GetString("ToolBarHeaderTextShapeData", CultureInfo.CurrentUICulture); }
        }
        public static string ToolBarHeaderTextShowIndicatorOnly
        {
            get { return SR.GetString("ToolBarHeaderTextShowIndicatorOnly", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The delete tooltip header is read through the same call as the captions. It returns
        /// whatever SR.GetString gives for the current UI culture, with no additional handling.
        /// </summary>
        public static string ToolBarToolTipHeaderTextDelete
        {
            get { return SR.GetString("ToolBarToolTipHeaderTextDelete", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The chart control names that follow each have their own key. A toolbox that builds its
        /// items from them reads each property when it builds, so the items show the culture
        /// current at that time.
        /// </summary>
        public static string ToolboxAreaControlName
        {
            get { return SR.GetString("ToolboxAreaControlName", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxBarControlName
        {
            get { return SR.GetString("ToolboxBarControlName", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxBubbleControlName
        {
            get { return SR.GetString("ToolboxBubbleControlName", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxColumnControlName
        {
            get { return SR.GetString("ToolboxColumnControlName", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxComboChartControlName
        {
            get { return SR.GetString("ToolboxComboChartControlName", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxDoughnutControlName
        {
            get { return SR.GetString("ToolboxDoughnutControlName", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxFunnelControlName
        {
            get { return SR.GetString("ToolboxFunnelControlName", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxLineControlName
        {
            get { return SR.GetString("ToolboxLineControlName", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxPieControlName
        {
            get { return SR.GetString("ToolboxPieControlName", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxPyramidControlName
        {
            get { return SR.GetString("ToolboxPyramidControlName", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxScatterControlName
        {
            get { return SR.GetString("ToolboxScatterControlName", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxSplineAreaControlName
        {
            get { return SR.GetString("ToolboxSplineAreaControlName", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// SplineAreaControlName and SplineAreaControlNameText are two keys for the same chart
        /// kind. They are read independently and need not return the same text, so each caller must
        /// choose the one it needs.
        /// </summary>
        public static string ToolboxSplineAreaControlNameText
        {
            get { return SR.GetString("ToolboxSplineAreaControlNameText", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxSplineControlName
        {
            get { return SR.GetString("ToolboxSplineControlName", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// StackedBar and StackingBar, and the stacked and stacking column and area pairs below,
        /// are separate keys. Swapping one property for its pair changes which entry is read.
        /// </summary>
        public static string ToolboxStackedBarControlName
        {
            get { return SR.GetString("ToolboxStackedBarControlName", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxStackingBarControlName
        {
            get { return SR.GetString("ToolboxStackingBarControlName", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxStackedColumnControlName
        {
            get { return SR.GetString("ToolboxStackedColumnControlName", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxStackingColumnControlName
        {
            get { return SR.GetString("ToolboxStackingColumnControlName", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxStackingAreaControlName
        {
            get { return SR.GetString("ToolboxStackingAreaControlName", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxStackedAreaControlName
        {
            get { return SR.GetString("ToolboxStackedAreaControlName", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The category captions for comparison, composition, deviation, distribution and filters
        /// are distinct from the keyword entries with similar names further down. For example,
        /// "ToolboxCategoryComparison" and "ToolboxCategoryKeywordComparison" are different keys.
        /// </summary>
        public static string ToolboxCategoryComparison
        {
            get { return SR.GetString("ToolboxCategoryComparison", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryComposition
        {
            get { return SR.GetString("ToolboxCategoryComposition", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryDeviation
        {
            get { return SR.GetString("ToolboxCategoryDeviation", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryDistribution
        {
            get { return SR.GetString("ToolboxCategoryDistribution", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryFilters
        {
            get { return SR.GetString("ToolboxCategoryFilters", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The filter-panel control name and its control tooltip are two entries. The extra tooltip
        /// placed between them is unrelated by key, and the placement has no effect on behaviour.
        /// </summary>
        public static string ToolboxFilterPanelControlName
        {
            get { return SR.GetString("ToolboxFilterPanelControlName", CultureInfo.CurrentUICulture); }
        }
        public static string ControlToolTipFilterPanel
        {
            get { return SR.GetString("ControlToolTipFilterPanel", CultureInfo.CurrentUICulture); }
        }
        public static string UnleashThePowerToolTip
        {
            get { return SR.GetString("UnleashThePowerToolTip", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The hierarchy category caption comes after the filter entries rather than in
        /// alphabetical order with the other categories. The order of properties affects only
        /// reading, never the results.
        /// </summary>
        public static string ToolboxCategoryHierarchy
        {
            get { return SR.GetString("ToolboxCategoryHierarchy", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// The ToolboxCategoryKeyword properties form one block in alphabetical order of key, from
        /// Area to TreeMap, except CheckBox, which sits after Text. Each getter stands alone, so
        /// keeping or breaking the order does not change any result.
        /// </summary>
        public static string ToolboxCategoryKeywordArea
        {
            get { return SR.GetString("ToolboxCategoryKeywordArea", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordBar
        {
            get { return SR.GetString("ToolboxCategoryKeywordBar", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordBitmap
        {
            get { return SR.GetString("ToolboxCategoryKeywordBitmap", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordBubble
        {
            get { return SR.GetString("ToolboxCategoryKeywordBubble", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordCard
        {
            get { return SR.GetString("ToolboxCategoryKeywordCard", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordChart
        {
            get { return SR.GetString("ToolboxCategoryKeywordChart", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordCheckedList
        {
            get { return SR.GetString("ToolboxCategoryKeywordCheckedList", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordCircular
        {
            get { return SR.GetString("ToolboxCategoryKeywordCircular", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// Circular and CircularGauge are separate keywords, as are Radial and RadialGauge, and
        /// Pivot and PivotGrid further down. A search that wants both terms must read both
        /// properties.
        /// </summary>
        public static string ToolboxCategoryKeywordCircularGauge
        {
            get { return SR.GetString("ToolboxCategoryKeywordCircularGauge", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordClustered
        {
            get { return SR.GetString("ToolboxCategoryKeywordClustered", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordColumn
        {
            get { return SR.GetString("ToolboxCategoryKeywordColumn", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// These keyword entries for comparison and composition use keys different from the
        /// category captions above. A keyword change does not alter the visible category heading.
        /// </summary>
        public static string ToolboxCategoryKeywordComparison
        {
            get { return SR.GetString("ToolboxCategoryKeywordComparison", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordComposition
        {
            get { return SR.GetString("ToolboxCategoryKeywordComposition", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// Date, DatePicker and DateTime are three separate keys, and Time, near the end of the
        /// block, is a fourth. None is built from another.
        /// </summary>
        public static string ToolboxCategoryKeywordDate
        {
            get { return SR.GetString("ToolboxCategoryKeywordDate", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordDatePicker
        {
            get { return SR.GetString("ToolboxCategoryKeywordDatePicker", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordDateTime
        {
            get { return SR.GetString("ToolboxCategoryKeywordDateTime", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordDeviation
        {
            get { return SR.GetString("ToolboxCategoryKeywordDeviation", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordDistribution
        {
            get { return SR.GetString("ToolboxCategoryKeywordDistribution", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// Donut and Doughnut are both present as separate keys. Each returns its own entry's text,
        /// so both spellings can be offered at the same time.
        /// </summary>
        public static string ToolboxCategoryKeywordDonut
        {
            get { return SR.GetString("ToolboxCategoryKeywordDonut", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordDoughnut
        {
            get { return SR.GetString("ToolboxCategoryKeywordDoughnut", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordDropDown
        {
            get { return SR.GetString("ToolboxCategoryKeywordDropDown", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordFilter
        {
            get { return SR.GetString("ToolboxCategoryKeywordFilter", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordFunnel
        {
            get { return SR.GetString("ToolboxCategoryKeywordFunnel", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordGauge
        {
            get { return SR.GetString("ToolboxCategoryKeywordGauge", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordGraph
        {
            get { return SR.GetString("ToolboxCategoryKeywordGraph", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordGrid
        {
            get { return SR.GetString("ToolboxCategoryKeywordGrid", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordIcon
        {
            get { return SR.GetString("ToolboxCategoryKeywordIcon", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordImage
        {
            get { return SR.GetString("ToolboxCategoryKeywordImage", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordLabel
        {
            get { return SR.GetString("ToolboxCategoryKeywordLabel", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordLine
        {
            get { return SR.GetString("ToolboxCategoryKeywordLine", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordList
        {
            get { return SR.GetString("ToolboxCategoryKeywordList", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordMap
        {
            get { return SR.GetString("ToolboxCategoryKeywordMap", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The multiple-select, navigator and option keywords follow the same per-key pattern. Each
        /// read makes one call with the current UI culture.
        /// </summary>
        public static string ToolboxCategoryKeywordMultipleSelect
        {
            get { return SR.GetString("ToolboxCategoryKeywordMultipleSelect", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordNavigator
        {
            get { return SR.GetString("ToolboxCategoryKeywordNavigator", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordOption
        {
            get { return SR.GetString("ToolboxCategoryKeywordOption", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordPie
        {
            get { return SR.GetString("ToolboxCategoryKeywordPie", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordPivot
        {
            get { return SR.GetString("ToolboxCategoryKeywordPivot", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordPivotGrid
        {
            get { return SR.GetString("ToolboxCategoryKeywordPivotGrid", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordPoint
        {
            get { return SR.GetString("ToolboxCategoryKeywordPoint", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordProportion
        {
            get { return SR.GetString("ToolboxCategoryKeywordProportion", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordPyramid
        {
            get { return SR.GetString("ToolboxCategoryKeywordPyramid", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordRadial
        {
            get { return SR.GetString("ToolboxCategoryKeywordRadial", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordRadialGauge
        {
            get { return SR.GetString("ToolboxCategoryKeywordRadialGauge", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordRadio
        {
            get { return SR.GetString("ToolboxCategoryKeywordRadio", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordRange
        {
            get { return SR.GetString("ToolboxCategoryKeywordRange", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordRelationship
        {
            get { return SR.GetString("ToolboxCategoryKeywordRelationship", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordRichText
        {
            get { return SR.GetString("ToolboxCategoryKeywordRichText", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordScatter
        {
            get { return SR.GetString("ToolboxCategoryKeywordScatter", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordSelector
        {
            get { return SR.GetString("ToolboxCategoryKeywordSelector", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordShape
        {
            get { return SR.GetString("ToolboxCategoryKeywordShape", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordSlider
        {
            get { return SR.GetString("ToolboxCategoryKeywordSlider", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordSpline
        {
            get { return SR.GetString("ToolboxCategoryKeywordSpline", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordStacked
        {
            get { return SR.GetString("ToolboxCategoryKeywordStacked", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordTable
        {
            get { return SR.GetString("ToolboxCategoryKeywordTable", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordText
        {
            get { return SR.GetString("ToolboxCategoryKeywordText", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// CheckBox is the only keyword out of alphabetical order, after Text and before Time. It
        /// is found by its key literal, not by position, so moving it changes nothing at run time.
        /// </summary>
        public static string ToolboxCategoryKeywordCheckBox
        {
            get { return SR.GetString("ToolboxCategoryKeywordCheckBox", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordTime
        {
            get { return SR.GetString("ToolboxCategoryKeywordTime", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryKeywordTreeMap
        {
            get { return SR.GetString("ToolboxCategoryKeywordTreeMap", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The miscellaneous, proportion and relationship category captions resume after the
        /// keyword block. They use the ToolboxCategory prefix without "Keyword", which keeps them
        /// apart from the similarly named keyword entries.
        /// </summary>
        public static string ToolboxCategoryMiscellaneous
        {
            get { return SR.GetString("ToolboxCategoryMiscellaneous", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryProportion
        {
            get { return SR.GetString("ToolboxCategoryProportion", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryRelationship
        {
            get { return SR.GetString("ToolboxCategoryRelationship", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The category tooltips are separate keys from the category captions. A caption and its
        /// tooltip are read through two properties and can be changed independently.
        /// </summary>
        public static string ToolboxCategoryToolTipCombination
        {
            get { return SR.GetString("ToolboxCategoryToolTipCombination", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryToolTipComparison
        {
            get { return SR.GetString("ToolboxCategoryToolTipComparison", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryToolTipDeviation
        {
            get { return SR.GetString("ToolboxCategoryToolTipDeviation", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryToolTipDistribution
        {
            get { return SR.GetString("ToolboxCategoryToolTipDistribution", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryToolTipFilters
        {
            get { return SR.GetString("ToolboxCategoryToolTipFilters", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryToolTipMiscellaneous
        {
            get { return SR.GetString("ToolboxCategoryToolTipMiscellaneous", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryToolTipProportion
        {
            get { return SR.GetString("ToolboxCategoryToolTipProportion", CultureInfo.CurrentUICulture); }
        }
        public static string ToolboxCategoryToolTipRelationship
        {
            get { return SR.GetString("ToolboxCategoryToolTipRelationship", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The two error and prompt texts for the API and PIN steps are read like every other
        /// entry. The result is returned unchanged, so any placeholders in it are left for the
        /// caller to fill.
        /// </summary>
        public static string TwitterApiError
        {
            get { return SR.GetString("TwitterApiError", CultureInfo.CurrentUICulture); }
        }
        public static string TwitterGetPin
        {
            get { return SR.GetString("TwitterGetPin", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The unable-to-connect message is a separate entry from the not-connected messages above.
        /// Each situation reads its own key.
        /// </summary>
        public static string UnableToConnectServerMessage
        {
            get { return SR.GetString("UnableToConnectServerMessage", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The untitled-dashboard text is produced fresh on each read. A dashboard that stores it
        /// as its title keeps the wording of the culture current at that moment, even after the UI
        /// culture changes.
        /// </summary>
        public static string DashboardUntitledText
        {
            get { return SR.GetString("DashboardUntitledText", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// Update and UpdateButton are two keys. Using one where the other is expected shows a
        /// different entry's text.
        /// </summary>
        public static string Update
        {
            get { return SR.GetString("Update", CultureInfo.CurrentUICulture); }
        }
        public static string UpdateButton
        {
            get { return SR.GetString("UpdateButton", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// The four relative-date texts (options, filter range, error and filter title) are
        /// independent getters. As elsewhere here, each read passes the thread's current UI culture
        /// and returns SR.GetString's result directly.
        /// </summary>
        public static string UserControlRelativeDateOptions
        {
            get { return SR.GetString("UserControlRelativeDateOptions", CultureInfo.CurrentUICulture); }
        }
        public static string UserControlRelativeDateFilterRange
        {
            get { return SR.GetString("UserControlRelativeDateFilterRange", CultureInfo.CurrentUICulture); }
        }
        public static string UserControlRelativeDateError
        {
            get { return SR.GetString("UserControlRelativeDateError", CultureInfo.CurrentUICulture); }
        }
        /// <summary>
        /// This is the last entry of the region. A new property added here must follow the same
        /// pattern, with a key literal that matches an entry SR.GetString is given and
        /// CultureInfo.CurrentUICulture passed on each get, so it follows the UI culture like the
        /// others.
        /// </summary>
        public static string UserControlRelativeDateFilterTitle
        {
            get { return SR.GetString("UserControlRelativeDateFilterTitle", CultureInfo.CurrentUICulture); }
        }

		#endregion
    }
}
