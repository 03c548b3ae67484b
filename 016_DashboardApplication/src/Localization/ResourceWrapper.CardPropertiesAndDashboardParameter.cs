/*
 * Exposes read-only static string properties on ResourceWrapper, each of which passes one fixed
 * key literal and a culture to SR.GetString and returns that result unchanged. No state is kept,
 * so every read makes a fresh call and picks up the calling thread's culture at that moment. The
 * earlier entries mostly pass CultureInfo.CurrentCulture, and every entry from
 * WidgetsRelativeDateRestrictDisplayColumnAndValueColumn to the end passes
 * CultureInfo.CurrentUICulture. The two groups can therefore receive different cultures when a
 * thread's formatting culture and UI culture are set apart. The members fall into loose runs by
 * name prefix, such as dashboard parameters, schedulers, card properties, ranges and login window
 * entries, but nothing in the code links one member to another.
 */
using System.Globalization;

namespace DashboardApplication.Localization
{
    public static partial class ResourceWrapper
    {
        /// <summary>
        /// Each property here has the same shape: a get-only static accessor whose key literal is
        /// identical to the property name. Renaming a property does not change the key it sends, so
        /// the name and the literal have to be edited together if they are to keep matching.
        /// </summary>
        public static string DashboardParameterNotSavedParameterInfo
        {
            // CultureInfo.CurrentCulture is read each time the getter runs, not once when the type
            // loads. A culture change on the thread affects the next read, but a string already
            // returned to a caller is not updated.
            get { return SR.GetString("DashboardParameterNotSavedParameterInfo", CultureInfo.CurrentCulture); }
        }

        /// <summary>
        /// The lowercase "parameter" inside this name and the next one is repeated exactly in the
        /// key literal. The literal is the only link between this property and SR.GetString, so it
        /// must keep this spelling unless the key SR.GetString receives is meant to change.
        /// </summary>
        public static string DashboardParameterDeletedparameterInfo
        {
            get { return SR.GetString("DashboardParameterDeletedparameterInfo", CultureInfo.CurrentCulture); }
        }

        public static string DashboardParameterUpdateparameterInfo
        {
            get { return SR.GetString("DashboardParameterUpdateparameterInfo", CultureInfo.CurrentCulture); }
        }

        /// <summary>
        /// The class supplies only the message text for these parameter states; it does not itself
        /// check whether a parameter is filled, saved or duplicated.
        /// </summary>
        public static string DashboardParameterNotFilledMessageInfo
        {
            get { return SR.GetString("DashboardParameterNotFilledMessageInfo", CultureInfo.CurrentCulture); }
        }


        public static string DashboardParameterAlreadyExistInfo
        {
            get { return SR.GetString("DashboardParameterAlreadyExistInfo", CultureInfo.CurrentCulture); }
        }
        /// <summary>
        /// The DashboardParmeterContextMenu run uses the spelling "Parmeter" in both the names and
        /// the keys. A text search for "DashboardParameter" will miss every one of these entries,
        /// so search both spellings when auditing parameter strings.
        /// </summary>
        public static string DashboardParmeterContextMenuParameterName
        {
            get { return SR.GetString("DashboardParmeterContextMenuParameterName", CultureInfo.CurrentCulture); }
        }

        public static string DashboardParmeterContextMenuMarkAsFilter
        {
            get { return SR.GetString("DashboardParmeterContextMenuMarkAsFilter", CultureInfo.CurrentCulture); }
        }

        public static string DashboardParmeterContextMenuIsShowprompt
        {
            get { return SR.GetString("DashboardParmeterContextMenuIsShowprompt", CultureInfo.CurrentCulture); }
        }

        public static string DashboardParmeterContextMenuDataType
        {
            get { return SR.GetString("DashboardParmeterContextMenuDataType", CultureInfo.CurrentCulture); }
        }

        public static string DashboardParmeterContextMenuModeTypes
        {
            get { return SR.GetString("DashboardParmeterContextMenuModeTypes", CultureInfo.CurrentCulture); }
        }

        public static string DashboardParmeterContextMenuDisplaymember
        {
            get { return SR.GetString("DashboardParmeterContextMenuDisplaymember", CultureInfo.CurrentCulture); }
        }

        public static string DashboardParmeterContextMenuValueMember
        {
            get { return SR.GetString("DashboardParmeterContextMenuValueMember", CultureInfo.CurrentCulture); }
        }

        public static string DashboardParmeterContextMenuDefaultValue
        {
            get { return SR.GetString("DashboardParmeterContextMenuDefaultValue", CultureInfo.CurrentCulture); }
        }

        /// <summary>
        /// The key is passed verbatim, with no formatting arguments, so any placeholders inside the
        /// returned text are left for the caller to fill.
        /// </summary>
        public static string DashboardParameterInfoInStoredProcedure
        {
            get { return SR.GetString("DashboardParameterInfoInStoredProcedure", CultureInfo.CurrentCulture); }
        }

        public static string DashboardParameterTitle
        {
            get { return SR.GetString("DashboardParameterTitle", CultureInfo.CurrentCulture); }
        }

        /// <summary>
        /// The prefix "DashboardParameterContentMenu" used here and below is separate from the
        /// "DashboardParmeterContextMenu" keys above; each spelling is its own key and the two are
        /// not interchangeable.
        /// </summary>
        public static string DashboardParameterContentMenuCreateParameter
        {
            get { return SR.GetString("DashboardParameterContentMenuCreateParameter", CultureInfo.CurrentCulture); }
        }
        
        public static string DashboardParameterContentMenuErrorText
       {
          get { return SR.GetString("DashboardParameterContentMenuErrorText", CultureInfo.CurrentCulture); }
       }
       /// <summary>
       /// The name-validation, widget-name and empty-category entries return message text only. No
       /// validation runs in this class, so the caller decides when each message applies.
       /// </summary>
       public static string DashboardParameterNameValidatedText
        {
            get { return SR.GetString("DashboardParameterNameValidatedText", CultureInfo.CurrentCulture); }
        }
       public static string WidgetNameValidatedText
        {
            get { return SR.GetString("WidgetNameValidatedText", CultureInfo.CurrentCulture); }
        }
       public static string CategoryNameIsEmpty
        {
            get { return SR.GetString("CategoryNameIsEmpty", CultureInfo.CurrentCulture); }
        }
       /// <summary>
       /// This is the first entry to pass CultureInfo.CurrentUICulture instead of CurrentCulture.
       /// For a thread whose CurrentCulture is fr-FR and CurrentUICulture is en-US, this getter
       /// hands en-US to SR.GetString while DashboardParameterTitle hands fr-FR.
       /// </summary>
       public static string RelationalSchemaDesignerBubbleTextValues
       {
           get { return SR.GetString("RelationalSchemaDesignerBubbleTextValues", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// From here to DIPServerToolTip the culture argument switches between CurrentCulture and
       /// CurrentUICulture from entry to entry. Copying a neighboring line to add a new entry can
       /// silently pick up the other culture.
       /// </summary>
       public static string ContainerPropertiesShowLinkIcon
       {
           get { return SR.GetString("ContainerPropertiesShowLinkIcon", CultureInfo.CurrentCulture); }
       }
       public static string ContainerPropertiesShowDrillThroughIcon
       {
           get { return SR.GetString("ContainerPropertiesShowDrillThroughIcon", CultureInfo.CurrentCulture); }
       }
       /// <summary>
       /// Passes CurrentUICulture even though the entries on either side of it pass CurrentCulture.
       /// </summary>
       public static string PropertiesWindowHeaderTextPercentofChange
       {
           get { return SR.GetString("PropertiesWindowHeaderTextPercentofChange", CultureInfo.CurrentUICulture); }
       }
       public static string DashboardParametersNameShouldnotEmpty
        {
            get { return SR.GetString("DashboardParametersNameShouldnotEmpty", CultureInfo.CurrentCulture); }
        }
       /// <summary>
       /// Both alert-message entries here pass CurrentUICulture, while
       /// DashboardParametersNameShouldnotEmpty just above passes CurrentCulture.
       /// </summary>
       public static string DashboardParmeterAlertMessageInqueryParameter
       {
           get { return SR.GetString("DashboardParmeterAlertMessageInqueryParameter", CultureInfo.CurrentUICulture); }
       }
       public static string DashboardParameterAlertMessageInfo
       {
           get { return SR.GetString("DashboardParameterAlertMessageInfo", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// The two RelationalSchemaDesignerColumnText entries pass CurrentCulture, unlike
       /// RelationalSchemaDesignerBubbleTextValues further up, which passes CurrentUICulture.
       /// </summary>
       public static string RelationalSchemaDesignerColumnTextDisplayColumns
       {
           get { return SR.GetString("RelationalSchemaDesignerColumnTextDisplayColumns", CultureInfo.CurrentCulture); }
       }
       public static string RelationalSchemaDesignerColumnTextValueColumns
       {
           get { return SR.GetString("RelationalSchemaDesignerColumnTextValueColumns", CultureInfo.CurrentCulture); }
       }
       /// <summary>
       /// Passes CurrentUICulture. DatePicker_CustomText and the entries after it, through
       /// DIPServerToolTip, go back to CurrentCulture.
       /// </summary>
       public static string DashboardParameterInputGestureText 
       {
           get { return SR.GetString("DashboardParameterInputGestureText", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// Keys containing underscores, like this one and the PivotGrid_PropertiesWindow entries
       /// below, are passed exactly as written, underscores included.
       /// </summary>
       public static string DatePicker_CustomText
       {
           get { return SR.GetString("DatePicker_CustomText", CultureInfo.CurrentCulture); }
       }
       public static string DashboardParameterValidationText
       {
           get { return SR.GetString("DashboardParameterValidationText", CultureInfo.CurrentCulture); }
       }
       public static string DashboardParameterDuplicatedvaluesToolTip
       {
           get { return SR.GetString("DashboardParameterDuplicatedvaluesToolTip", CultureInfo.CurrentCulture); }
       }
       /// <summary>
       /// The three PivotGrid_PropertiesWindow entries differ only in their last segment, and each
       /// sends its own key.
       /// </summary>
       public static string PivotGrid_PropertiesWindow_EnableFrozenHeaders
       {
           get { return SR.GetString("PivotGrid_PropertiesWindow_EnableFrozenHeaders", CultureInfo.CurrentCulture); }
       }
       public static string PivotGrid_PropertiesWindow_EnableMeasureSorting
       {
           get { return SR.GetString("PivotGrid_PropertiesWindow_EnableMeasureSorting", CultureInfo.CurrentCulture); }
       }
       public static string PivotGrid_PropertiesWindow_EnableStatePersistence
       {
           get { return SR.GetString("PivotGrid_PropertiesWindow_EnableStatePersistence", CultureInfo.CurrentCulture); }
       }
       public static string DashboardServerToolTip
       {
           get { return SR.GetString("DashboardServerToolTip", CultureInfo.CurrentCulture); }
       }
       /// <summary>
       /// This is the last entry that passes CurrentCulture. Every property from here to the end of
       /// the class passes CurrentUICulture.
       /// </summary>
       public static string DIPServerToolTip
       {
           get { return SR.GetString("DIPServerToolTip", CultureInfo.CurrentCulture); }
       }
       /// <summary>
       /// The three WidgetsRelativeDate entries differ only by a middle word (Restrict,
       /// RestrictFor, FormatFor). Using the wrong one compiles without error but sends a different
       /// key.
       /// </summary>
       public static string WidgetsRelativeDateRestrictDisplayColumnAndValueColumn
       {
           get { return SR.GetString("WidgetsRelativeDateRestrictDisplayColumnAndValueColumn", CultureInfo.CurrentUICulture); }
       }
       public static string WidgetsRelativeDateRestrictForDisplayColumnAndValueColumn
       {
           get { return SR.GetString("WidgetsRelativeDateRestrictForDisplayColumnAndValueColumn", CultureInfo.CurrentUICulture); }
       }
       public static string WidgetsRelativeDateFormatForDisplayColumnAndValueColumn
       {
           get { return SR.GetString("WidgetsRelativeDateFormatForDisplayColumnAndValueColumn", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// The restricted-download message, error and title are three separate keys, and this class
       /// does not combine them into one string.
       /// </summary>
       public static string RestrictedDatabaseDownloadMessage
       {
           get { return SR.GetString("RestrictedDatabaseDownloadMessage", CultureInfo.CurrentUICulture); }
       }
       public static string RestrictedDatabaseDownloadError
       {
           get { return SR.GetString("RestrictedDatabaseDownloadError", CultureInfo.CurrentUICulture); }
       }
       public static string DownloadItemRestrictionTitle
       {
           get { return SR.GetString("DownloadItemRestrictionTitle", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// The connection labels and ServerExplorerConnectionvalidation are independent reads.
       /// Nothing here checks a connection, it only supplies text.
       /// </summary>
       public static string DashboardServerConnection
       {
           get { return SR.GetString("DashboardServerConnection", CultureInfo.CurrentUICulture); }
       }
       public static string DIPServerConnection
       {
           get { return SR.GetString("DIPServerConnection", CultureInfo.CurrentUICulture); }
       }
       public static string ServerExplorerConnectionvalidation
       {
           get { return SR.GetString("ServerExplorerConnectionvalidation", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// Like every getter here, this one has no cache, so repeated reads, for example while
       /// filters are loading, call SR.GetString again each time.
       /// </summary>
       public static string LoadingFiltersText
       {
           get { return SR.GetString("LoadingFiltersText", CultureInfo.CurrentUICulture); }
       }
       public static string InvalidColumnDetail
       {
           get { return SR.GetString("InvalidColumnDetail", CultureInfo.CurrentUICulture); }
       }
       public static string InvalidColumnTitle
       {
           get { return SR.GetString("InvalidColumnTitle", CultureInfo.CurrentUICulture); }
       }
       public static string PropertiesWindowHeaderTextShowSubHeading
       {
           get { return SR.GetString("PropertiesWindowHeaderTextShowSubHeading", CultureInfo.CurrentUICulture); }
       }
       public static string DatePartExpressionAlert
       {
           get { return SR.GetString("DatePartExpressionAlert", CultureInfo.CurrentUICulture); }
       }
       public static string AlertForIfExpression
       {
           get { return SR.GetString("AlertForIfExpression", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// January sits apart from the other month entries. CustomViewFiscalYearStart, the
       /// CardPropertiesWindowSparkline run and RelationalSplitButtonHeaderFiscalYearStart come
       /// between it and the rest. Where a property sits in the file has no runtime effect, so a
       /// month list must name all twelve explicitly.
       /// </summary>
       public static string RelationalSplitButtonHeaderTextMonthJanuary
       {
           get { return SR.GetString("RelationalSplitButtonHeaderTextMonthJanuary", CultureInfo.CurrentUICulture); }
       }
       public static string CustomViewFiscalYearStart
       {
           get { return SR.GetString("CustomViewFiscalYearStart", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// The CardPropertiesWindowSparkline entries are separate keys from CardPropertiesSparkline
       /// further down. Changing one does not affect the other.
       /// </summary>
       public static string CardPropertiesWindowSparkline
       {
           get { return SR.GetString("CardPropertiesWindowSparkline", CultureInfo.CurrentUICulture); }
       }
       public static string CardPropertiesWindowSparklineType
       {
           get { return SR.GetString("CardPropertiesWindowSparklineType", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// The color-related names only select text keys. No color value is read or produced here.
       /// </summary>
       public static string CardPropertiesWindowSparklineLowValueColor
       {
           get { return SR.GetString("CardPropertiesWindowSparklineLowValueColor", CultureInfo.CurrentUICulture); }
       }
       public static string CardPropertiesWindowSparklineHighValueColor
       {
           get { return SR.GetString("CardPropertiesWindowSparklineHighValueColor", CultureInfo.CurrentUICulture); }
       }
       public static string CardPropertiesWindowSparklineStartValueColor
       {
           get { return SR.GetString("CardPropertiesWindowSparklineStartValueColor", CultureInfo.CurrentUICulture); }
       }
       public static string CardPropertiesWindowSparklineEndValueColor
       {
           get { return SR.GetString("CardPropertiesWindowSparklineEndValueColor", CultureInfo.CurrentUICulture); }
       }
       public static string CardPropertiesWindowSparklineNegativeValueColor
       {
           get { return SR.GetString("CardPropertiesWindowSparklineNegativeValueColor", CultureInfo.CurrentUICulture); }
       }
       public static string CardPropertiesWindowSparklineBackgroundValueColor
       {
           get { return SR.GetString("CardPropertiesWindowSparklineBackgroundValueColor", CultureInfo.CurrentUICulture); }
       }
       public static string CardPropertiesWindowSparklineOpacity
       {
           get { return SR.GetString("CardPropertiesWindowSparklineOpacity", CultureInfo.CurrentUICulture); }
       }
       public static string CardPropertiesWindowSparklineMarker
       {
           get { return SR.GetString("CardPropertiesWindowSparklineMarker", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// Shares no code with CustomViewFiscalYearStart above. They are two distinct keys even
       /// though their names end alike.
       /// </summary>
       public static string RelationalSplitButtonHeaderFiscalYearStart
       {
           get { return SR.GetString("RelationalSplitButtonHeaderFiscalYearStart", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// The property name and the key literal share the spelling shown here. A caller must use it
       /// as written, and the literal has to stay matched to the key SR.GetString is given.
       /// </summary>
       public static string RelationalSplitButtonHeaderTextMonthFebuary
       {
           get { return SR.GetString("RelationalSplitButtonHeaderTextMonthFebuary", CultureInfo.CurrentUICulture); }
       }
       public static string RelationalSplitButtonHeaderTextMonthMarch
       {
           get { return SR.GetString("RelationalSplitButtonHeaderTextMonthMarch", CultureInfo.CurrentUICulture); }
       }
       public static string RelationalSplitButtonHeaderTextMonthApril
       {
           get { return SR.GetString("RelationalSplitButtonHeaderTextMonthApril", CultureInfo.CurrentUICulture); }
       }
       public static string RelationalSplitButtonHeaderTextMonthMay
       {
           get { return SR.GetString("RelationalSplitButtonHeaderTextMonthMay", CultureInfo.CurrentUICulture); }
       }
       public static string RelationalSplitButtonHeaderTextMonthJune
       {
           get { return SR.GetString("RelationalSplitButtonHeaderTextMonthJune", CultureInfo.CurrentUICulture); }
       }
       public static string RelationalSplitButtonHeaderTextMonthJuly
       {
           get { return SR.GetString("RelationalSplitButtonHeaderTextMonthJuly", CultureInfo.CurrentUICulture); }
       }
       public static string RelationalSplitButtonHeaderTextMonthAugust
       {
           get { return SR.GetString("RelationalSplitButtonHeaderTextMonthAugust", CultureInfo.CurrentUICulture); }
       }
       public static string RelationalSplitButtonHeaderTextMonthSeptember
       {
           get { return SR.GetString("RelationalSplitButtonHeaderTextMonthSeptember", CultureInfo.CurrentUICulture); }
       }
       public static string RelationalSplitButtonHeaderTextMonthOctober
       {
           get { return SR.GetString("RelationalSplitButtonHeaderTextMonthOctober", CultureInfo.CurrentUICulture); }
       }
       public static string RelationalSplitButtonHeaderTextMonthNovember
       {
           get { return SR.GetString("RelationalSplitButtonHeaderTextMonthNovember", CultureInfo.CurrentUICulture); }
       }
       public static string RelationalSplitButtonHeaderTextMonthDecember
       {
           get { return SR.GetString("RelationalSplitButtonHeaderTextMonthDecember", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// Returns alert text only. Whether a fiscal-year initial filter is valid is not decided in
       /// this class.
       /// </summary>
       public static string DashboardDesignerAlertBoxMessageFiscalYearInitialFilter
       {
           get { return SR.GetString("DashboardDesignerAlertBoxMessageFiscalYearInitialFilter", CultureInfo.CurrentUICulture); }
       }
       public static string ParameterMustBeAnAggregated
       {
           get { return SR.GetString("ParameterMustBeAnAggregated", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// The five mode entries use the prefix "Schedular", while the day and unit entries that
       /// follow use "Scheduler". Both prefixes are carried into the keys, so the two groups must
       /// be searched for separately.
       /// </summary>
       public static string SchedularHourMode
       {
           get { return SR.GetString("SchedularHourMode", CultureInfo.CurrentUICulture); }
       }
       public static string SchedularDailyMode
       {
           get { return SR.GetString("SchedularDailyMode", CultureInfo.CurrentUICulture); }
       }
       public static string SchedularWeekMode
       {
           get { return SR.GetString("SchedularWeekMode", CultureInfo.CurrentUICulture); }
       }
       public static string SchedularMonthMode
       {
           get { return SR.GetString("SchedularMonthMode", CultureInfo.CurrentUICulture); }
       }
       public static string SchedularYearMode
       {
           get { return SR.GetString("SchedularYearMode", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// Listed from Sunday to Saturday, but each is an independent property. Nothing here ties
       /// them to System.DayOfWeek values, so a caller mapping a DayOfWeek to one of these must do
       /// it explicitly.
       /// </summary>
       public static string SchedulerSundayText
       {
           get { return SR.GetString("SchedulerSundayText", CultureInfo.CurrentUICulture); }
       }
       public static string SchedulerMondayText
       {
           get { return SR.GetString("SchedulerMondayText", CultureInfo.CurrentUICulture); }
       }
       public static string SchedulerTuesdayText
       {
           get { return SR.GetString("SchedulerTuesdayText", CultureInfo.CurrentUICulture); }
       }
       public static string SchedulerWednesdayText
       {
           get { return SR.GetString("SchedulerWednesdayText", CultureInfo.CurrentUICulture); }
       }
       public static string SchedulerThursdayText
       {
           get { return SR.GetString("SchedulerThursdayText", CultureInfo.CurrentUICulture); }
       }
       public static string SchedulerFridayText
       {
           get { return SR.GetString("SchedulerFridayText", CultureInfo.CurrentUICulture); }
       }
       public static string SchedulerSaturdayText
       {
           get { return SR.GetString("SchedulerSaturdayText", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// Singular and plural forms are separate keys: SchedulerHourText here and
       /// SchedulerHoursText further down, SchedulerMinuteText and SchedulerMinutesText,
       /// SchedulerSecondsText and SchedulerSecondText. Choosing between them is left to the
       /// caller.
       /// </summary>
       public static string SchedulerHourText
       {
           get { return SR.GetString("SchedulerHourText", CultureInfo.CurrentUICulture); }
       }
       public static string SchedulerMinuteText
       {
           get { return SR.GetString("SchedulerMinuteText", CultureInfo.CurrentUICulture); }
       }
       public static string SchedulerSecondsText
       {
           get { return SR.GetString("SchedulerSecondsText", CultureInfo.CurrentUICulture); }
       }
       public static string SchedulerDaysText
       {
           get { return SR.GetString("SchedulerDaysText", CultureInfo.CurrentUICulture); }
       }
       public static string SchedulerWeekText
       {
           get { return SR.GetString("SchedulerWeekText", CultureInfo.CurrentUICulture); }
       }
       public static string SchedulerOnText
       {
           get { return SR.GetString("SchedulerOnText", CultureInfo.CurrentUICulture); }
       }
       public static string SchedulerMonthText
       {
           get { return SR.GetString("SchedulerMonthText", CultureInfo.CurrentUICulture); }
       }
       public static string SchedulerYearText
       {
           get { return SR.GetString("SchedulerYearText", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// SchedulerText and the ForOne, ForTwo and ForThree variants are four distinct keys. No
       /// counting or pluralization happens in this class, so the caller decides which of the four
       /// to read.
       /// </summary>
       public static string SchedulerText
       {
           get { return SR.GetString("SchedulerText", CultureInfo.CurrentUICulture); }
       }
       public static string SchedulerTextForOne
       {
           get { return SR.GetString("SchedulerTextForOne", CultureInfo.CurrentUICulture); }
       }
       public static string SchedulerTextForTwo
       {
           get { return SR.GetString("SchedulerTextForTwo", CultureInfo.CurrentUICulture); }
       }
       public static string SchedulerTextForThree
       {
           get { return SR.GetString("SchedulerTextForThree", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// An independent key; no date arithmetic or month-length check is done here.
       /// </summary>
       public static string SchedulerLastDayText
       {
           get { return SR.GetString("SchedulerLastDayText", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// Returns the message text for this key only. The class raises no error and inspects no
       /// server response.
       /// </summary>
       public static string InternalServerError
       {
           get { return SR.GetString("InternalServerError", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// GroupingSymbol and DecimalSymbol return text through SR.GetString. They are not taken
       /// from CultureInfo.NumberFormat here, so they do not read the current culture's separator
       /// properties directly.
       /// </summary>
       public static string GroupingSymbol
       {
           get { return SR.GetString("GroupingSymbol", CultureInfo.CurrentUICulture); }
       }
       public static string DecimalSymbol
       {
           get { return SR.GetString("DecimalSymbol", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// Identical, empty or invalid symbols are not detected in this class. These three entries
       /// only provide the message a caller shows after its own check.
       /// </summary>
       public static string SymbolsIdenticalInformation
       {
           get { return SR.GetString("SymbolsIdenticalInformation", CultureInfo.CurrentUICulture); }
       }
       public static string DecimalSymbolEmpty
       {
           get { return SR.GetString("DecimalSymbolEmpty", CultureInfo.CurrentUICulture); }
       }
       public static string DecimalSymbolValidation
       {
           get { return SR.GetString("DecimalSymbolValidation", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// Distinct from InvalidColumnDetail and InvalidColumnTitle above, which use a different
       /// capitalization and are separate keys.
       /// </summary>
       public static string InValidColumnName
       {
           get { return SR.GetString("InValidColumnName", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// The range entries supply labels only. Range bounds, types and icons are not stored or
       /// compared here.
       /// </summary>
       public static string RangeCustomization
       {
           get { return SR.GetString("RangeCustomization", CultureInfo.CurrentUICulture); }
       }
       public static string RangeType
       {
           get { return SR.GetString("RangeType", CultureInfo.CurrentUICulture); }
       }
       public static string RangeLabel
       {
           get { return SR.GetString("RangeLabel", CultureInfo.CurrentUICulture); }
       }
       public static string RangeFrom
       {
           get { return SR.GetString("RangeFrom", CultureInfo.CurrentUICulture); }
       }
       public static string RangeTo
       {
           get { return SR.GetString("RangeTo", CultureInfo.CurrentUICulture); }
       }
       public static string RangeIcon
       {
           get { return SR.GetString("RangeIcon", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// AddOrEditRange and AddNewRange are separate keys, so the caller picks one depending on
       /// whether an existing range is being changed.
       /// </summary>
       public static string AddOrEditRange
       {
           get { return SR.GetString("AddOrEditRange", CultureInfo.CurrentUICulture); }
       }
       public static string AddNewRange
       {
           get { return SR.GetString("AddNewRange", CultureInfo.CurrentUICulture); }
       }
       public static string RefreshContent
       {
           get { return SR.GetString("RefreshContent", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// Supplies the message text only. Expression validation happens in whichever caller reads
       /// this property.
       /// </summary>
       public static string ExpressionValidatedErrorMessage
       {
           get { return SR.GetString("ExpressionValidatedErrorMessage", CultureInfo.CurrentUICulture); }
       }
       public static string JoinEditorAddCondition
       {
           get { return SR.GetString("JoinEditorAddCondition", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// The login window entries are independent reads. None of them performs a login, logout or
       /// account switch.
       /// </summary>
       public static string LoginWindowSwitchUserAccount
       {
           get { return SR.GetString("LoginWindowSwitchUserAccount", CultureInfo.CurrentUICulture); }
       }
       public static string LoginWindowLogout
       {
           get { return SR.GetString("LoginWindowLogout", CultureInfo.CurrentUICulture); }
       }
       public static string LoginWindowExternalProvider
       {
           get { return SR.GetString("LoginWindowExternalProvider", CultureInfo.CurrentUICulture); }
       }
       public static string LoginWindowAddAccount
       {
           get { return SR.GetString("LoginWindowAddAccount", CultureInfo.CurrentUICulture); }
       }
       public static string DataConnectionHeaderTextServerAuthentication
       {
           get { return SR.GetString("DataConnectionHeaderTextServerAuthentication", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// The lowercase "server" in this name and key is distinct from the "DIPServer" spelling
       /// used by DIPServerToolTip and DIPServerConnection.
       /// </summary>
       public static string DIPserverExplorer
       {
           get { return SR.GetString("DIPserverExplorer", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// The card property labels run from here to CardPropertiesAdditionalElement, and each is a
       /// separate key with the same get-only shape.
       /// </summary>
       public static string CardPropertiesShow
       {
           get { return SR.GetString("CardPropertiesShow", CultureInfo.CurrentUICulture); }
       }
       public static string CardPropertiesPrimaryValue
       {
           get { return SR.GetString("CardPropertiesPrimaryValue", CultureInfo.CurrentUICulture); }
       }
       public static string CardPropertiesSecondaryValue
       {
           get { return SR.GetString("CardPropertiesSecondaryValue", CultureInfo.CurrentUICulture); }
       }
       public static string CardPropertiesIndicator
       {
           get { return SR.GetString("CardPropertiesIndicator", CultureInfo.CurrentUICulture); }
       }
       public static string CardPropertiesCompactView
       {
           get { return SR.GetString("CardPropertiesCompactView", CultureInfo.CurrentUICulture); }
       }
       public static string CardPropertiesUniformSizing
       {
           get { return SR.GetString("CardPropertiesUniformSizing", CultureInfo.CurrentUICulture); }
       }
       public static string CardPropertiesAdditionalElement
       {
           get { return SR.GetString("CardPropertiesAdditionalElement", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// A standalone key for refresh wording, separate from the Scheduler keys that follow.
       /// </summary>
       public static string OfEveryTextForRefresh
       {
           get { return SR.GetString("OfEveryTextForRefresh", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// Plural counterparts of SchedulerHourText and SchedulerMinuteText above. Both forms exist
       /// as distinct keys and neither falls back to the other in this code.
       /// </summary>
       public static string SchedulerHoursText
       {
           get { return SR.GetString("SchedulerHoursText", CultureInfo.CurrentUICulture); }
       }
       public static string SchedulerMinutesText
       {
           get { return SR.GetString("SchedulerMinutesText", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// Singular counterpart of SchedulerSecondsText, so the plural and singular names here are
       /// the reverse of the hour and minute pairs.
       /// </summary>
       public static string SchedulerSecondText
       {
           get { return SR.GetString("SchedulerSecondText", CultureInfo.CurrentUICulture); }
       }
       public static string SchedulerDuringText
       {
           get { return SR.GetString("SchedulerDuringText", CultureInfo.CurrentUICulture); }
       }
       public static string EnableClientInformation
       {
           get { return SR.GetString("EnableClientInformation", CultureInfo.CurrentUICulture); }
       }
       public static string RecursiveonScheduling
       {
           get { return SR.GetString("RecursiveonScheduling", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// SchedulerAllDaysText and SchedulerExceptText return separate fragments. Any sentence
       /// built from them is assembled by the caller.
       /// </summary>
       public static string SchedulerAllDaysText
       {
           get { return SR.GetString("SchedulerAllDaysText", CultureInfo.CurrentUICulture); }
       }
       public static string SchedulerExceptText
       {
           get { return SR.GetString("SchedulerExceptText", CultureInfo.CurrentUICulture); }
       }
       public static string PropertiesCategorySubtextOnDemandLoading
       {
           get { return SR.GetString("PropertiesCategorySubtextOnDemandLoading", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// Separate from the CardPropertiesWindowSparkline run above even though both relate to
       /// sparklines by name.
       /// </summary>
       public static string CardPropertiesSparkline
       {
           get { return SR.GetString("CardPropertiesSparkline", CultureInfo.CurrentUICulture); }
       }
       public static string DashboardParameterDateRange
       {
           get { return SR.GetString("DashboardParameterDateRange", CultureInfo.CurrentUICulture); }
       }
       public static string DashboardParameterContentMenuAddRelativeDateFilter
       {
           get { return SR.GetString("DashboardParameterContentMenuAddRelativeDateFilter", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// The alert text is returned as is, and no date-field count or limit is checked here.
       /// </summary>
       public static string DateFieldExceedAlertMessage
       {
           get { return SR.GetString("DateFieldExceedAlertMessage", CultureInfo.CurrentUICulture); }
       }
       public static string MultipleSelectionEmptyValuesAlertMessage
       {
           get { return SR.GetString("MultipleSelectionEmptyValuesAlertMessage", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// Singular counterpart of SchedulerDaysText; the two are independent keys.
       /// </summary>
       public static string SchedulerDayText
       {
           get { return SR.GetString("SchedulerDayText", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// File-name and upload alerts only supply text. No file system access happens in this
       /// class.
       /// </summary>
       public static string FileNameExistAlertMessage
       {
           get { return SR.GetString("FileNameExistAlertMessage", CultureInfo.CurrentUICulture); }
       }
       public static string FileUploadAlertMessage
       {
           get { return SR.GetString("FileUploadAlertMessage", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// CommentingOptionEnableCommentTooltip and CommentingOptionEnableCommentTooltipForWidgets
       /// further down are separate keys, so changing one leaves the other's text as it was.
       /// </summary>
       public static string CommentingOptionEnableCommentTooltip
       {
           get { return SR.GetString("CommentingOptionEnableCommentTooltip", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// Returns display text for a gesture label. No key binding or input handling is registered
       /// by this property.
       /// </summary>
       public static string InputGestureTextCtrlR
       {
           get { return SR.GetString("InputGestureTextCtrlR", CultureInfo.CurrentUICulture); }
       }
       public static string DashboardParameterContentAddValues
       {
           get { return SR.GetString("DashboardParameterContentAddValues", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// The four container move entries supply menu text only and do not reorder anything
       /// themselves.
       /// </summary>
       public static string DashboardContainerMoveUp
       {
           get { return SR.GetString("DashboardContainerMoveUp", CultureInfo.CurrentUICulture); }
       }
       public static string DashboardContainerMoveDown
       {
           get { return SR.GetString("DashboardContainerMoveDown", CultureInfo.CurrentUICulture); }
       }
       public static string DashboardContainerMovetoBeginning
       {
           get { return SR.GetString("DashboardContainerMovetoBeginning", CultureInfo.CurrentUICulture); }
       }
       public static string DashboardContainerMovetoEnd
       {
           get { return SR.GetString("DashboardContainerMovetoEnd", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// CardRange, CardCondition and CardResetCondition are independent keys with no shared
       /// logic.
       /// </summary>
       public static string CardRange
       {
           get { return SR.GetString("CardRange", CultureInfo.CurrentUICulture); }
       }
       public static string CardCondition
       {
           get { return SR.GetString("CardCondition", CultureInfo.CurrentUICulture); }
       }
       public static string CardResetCondition
       {
           get { return SR.GetString("CardResetCondition", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// The error text is returned as is. Detecting a row expression inside a total expression
       /// happens outside this class.
       /// </summary>
       public static string ErrorMessageForTotalExpressionContainsRowExpression
       {
           get { return SR.GetString("ErrorMessageForTotalExpressionContainsRowExpression", CultureInfo.CurrentUICulture); }
       }
       public static string CopyWidgetTooltip
       {
           get { return SR.GetString("CopyWidgetTooltip", CultureInfo.CurrentUICulture); }
       }
       public static string CommentingOptionEnableCommentTooltipForWidgets
       {
           get { return SR.GetString("CommentingOptionEnableCommentTooltipForWidgets", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// These two refresh-settings entries are separate keys for month-length wording, and no
       /// date calculation is done here.
       /// </summary>
       public static string RefreshsettingsMonthshavinglesserthan
       {
           get { return SR.GetString("RefreshsettingsMonthshavinglesserthan", CultureInfo.CurrentUICulture); }
       }
       public static string Refreshsettingsoccurenceonlastday
       {
           get { return SR.GetString("Refreshsettingsoccurenceonlastday", CultureInfo.CurrentUICulture); }
       }
       /// <summary>
       /// Like every member in the class, this returns SR.GetString's result with no null check or
       /// default, so an unknown key is handled however SR.GetString handles it.
       /// </summary>
       public static string ServerExplorerFile
       {
           get { return SR.GetString("ServerExplorerFile", CultureInfo.CurrentUICulture); }
       }
    }

}
