/*
 * Exposes localized interface text as read-only static string properties, each backed by one
 * resource key, for filter windows, date controls, measure-format controls, the expression editor,
 * the JSON schema designer, master-filter actions and the main window. Each getter passes a fixed
 * key literal and CultureInfo.CurrentUICulture to SR.GetString and returns the result as it comes.
 * The class holds no fields, so it needs no setup and no call order. Because the culture is read
 * on every access rather than stored, the language of the text follows whatever UI culture the
 * calling thread has at that moment.
 */
using System.Globalization;

namespace DashboardApplication.Localization
{
    /// <summary>
    ///  This class provides localized resourses based on the app's current culture information.
    /// </summary>
    public static partial class ResourceWrapper
    { 
        /// <summary>
        /// The key literal and the property name are separate things. Renaming this property leaves
        /// the lookup key "UserControlRelativeDateMoveDown" unchanged, and a typo in the literal
        /// still compiles and only affects the result when the lookup runs.
        /// </summary>
        public static string UserControlRelativeDateMoveDown
        {
            get
            {
                // CultureInfo.CurrentUICulture is read here on each get, not captured once. If a
                // caller switches the thread's UI culture from en-US to de-DE between two reads,
                // the first read asks SR for the en-US entry and the second for the de-DE entry.
                return SR.GetString("UserControlRelativeDateMoveDown",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlRelativeDateMoveUp
        {
            get
            {
                // Same pattern as the move-down getter but with its own key. The two lookups are
                // independent calls, so the entry found for one key has no bearing on what the
                // other returns.
                return SR.GetString("UserControlRelativeDateMoveUp",CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// Get-only with no backing field, so nothing is kept between calls. Concurrent reads from
        /// several threads share no state inside this class, and every read performs its own
        /// lookup.
        /// </summary>
        public static string UserControlRelativeDateOptionsTitle
        {
            get
            {
                return SR.GetString("UserControlRelativeDateOptionsTitle",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterCheckAll
        {
            get
            {
                // The UI culture is passed, not CultureInfo.CurrentCulture. The language of the
                // text therefore follows the UI setting even when numbers and dates use another
                // culture: a process with CurrentCulture en-US and CurrentUICulture fr-FR asks for
                // the fr-FR entry.
                return SR.GetString("UserFilterCheckAll",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterSort
        {
            get
            {
                // The getter adds no fallback, trimming or formatting of its own. Whatever
                // SR.GetString returns for this key and culture is what the caller receives.
                return SR.GetString("UserFilterSort",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterUncheckAll
        {
            get
            {
                // The check-all and uncheck-all texts are two keys. Neither is derived from the
                // other, for example by adding a prefix in code; each comes from its own lookup.
                return SR.GetString("UserFilterUncheckAll",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterWindowChangeColumnAlert
        {
            get
            {
                // CultureInfo.CurrentUICulture belongs to the executing thread, and in .NET
                // Framework 4.6 and later it also flows with the async context. A read from a
                // worker thread whose UI culture was set differently from the UI thread can return
                // text in another language for the same key.
                return SR.GetString("UserFilterWindowChangeColumnAlert",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterWindowContextCopy
        {
            get
            {
                // A control that copies this value into its content once keeps that text after a
                // later culture change. To show a new language the property has to be read again,
                // because nothing in this static class raises a change notification.
                return SR.GetString("UserFilterWindowContextCopy",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterWindowContextRemove
        {
            get
            {
                // The copy and remove texts use two separate keys. Reading either one only fetches
                // text; no clipboard or removal action happens in the getter.
                return SR.GetString("UserFilterWindowContextRemove",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterWindowTextChange
        {
            get
            {
                return SR.GetString("UserFilterWindowTextChange",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterWindowTextChooseColumn
        {
            get
            {
                // The keys in this run share the "UserFilterWindowText" prefix, but the lookup
                // matches the whole literal. "UserFilterWindowTextChooseColumn" and
                // "UserFilterWindowTextDataColumn" differ only in their tail and are still fully
                // distinct entries.
                return SR.GetString("UserFilterWindowTextChooseColumn",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterWindowTextDataColumn
        {
            get
            {
                return SR.GetString("UserFilterWindowTextDataColumn",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterWindowTextFetchDataFromServer
        {
            get
            {
                // Reading this property performs only a resource lookup. No data is fetched from
                // any server, whatever the key's wording says.
                return SR.GetString("UserFilterWindowTextFetchDataFromServer",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterWindowTextFetchingUserInformation
        {
            get
            {
                // Each read calls SR.GetString again, so a loop that reads this property a
                // thousand times makes a thousand lookups. A caller can read it once into a local,
                // and the local stays correct as long as the UI culture does not change in the
                // meantime.
                return SR.GetString("UserFilterWindowTextFetchingUserInformation",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterWindowTextFields
        {
            get
            {
                return SR.GetString("UserFilterWindowTextFields",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterWindowTextName
        {
            get
            {
                return SR.GetString("UserFilterWindowTextName",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterWindowTextTitle
        {
            get
            {
                return SR.GetString("UserFilterWindowTextTitle",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterWindowTextUsers
        {
            get
            {
                return SR.GetString("UserFilterWindowTextUsers",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterWindowRButtonReplace
        {
            get
            {
                // This call has a space after the comma and many others do not. The spacing has no
                // effect on the call.
                return SR.GetString("UserFilterWindowRButtonReplace", CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The replace and merge texts are separate lookups. Nothing in these getters relates them
        /// to each other.
        /// </summary>
        public static string UserFilterWindowRButtonMerge
        {
            get
            {
                return SR.GetString("UserFilterWindowRButtonMerge", CultureInfo.CurrentUICulture);
            }
        }

        public static string UserFilterFieldValuesRefreshData
        {
            get
            {
                // Returns text only. Reading it triggers no data refresh.
                return SR.GetString("UserFilterFieldValuesRefreshData", CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlChangeMeasureFormatUserControlAppendText
        {
            get
            {
                // This key starts with "UserControl", while the header-text keys further down
                // start with "UserControls". The extra "s" makes them different entries, so a call
                // site must use the property whose literal matches the resource name exactly.
                return SR.GetString("UserControlChangeMeasureFormatUserControlAppendText",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlChangeMeasureFormatUserControlNegativeValues
        {
            get
            {
                return SR.GetString("UserControlChangeMeasureFormatUserControlNegativeValues",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlChangeMeasureFormatUserControlPrefix
        {
            get
            {
                return SR.GetString("UserControlChangeMeasureFormatUserControlPrefix",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlChangeMeasureFormatUserControlSuffix
        {
            get
            {
                return SR.GetString("UserControlChangeMeasureFormatUserControlSuffix",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlExactDateFilterDateOptions
        {
            get
            {
                // The exact-date keys Start, StartDate, End and EndDate are four distinct entries.
                // "UserControlExactDateFilterStart" and "UserControlExactDateFilterStartDate"
                // share a prefix but are looked up independently, so one can be translated
                // differently from the other.
                return SR.GetString("UserControlExactDateFilterDateOptions",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlExactDateFilterEnd
        {
            get
            {
                return SR.GetString("UserControlExactDateFilterEnd",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlExactDateFilterEndDate
        {
            get
            {
                return SR.GetString("UserControlExactDateFilterEndDate",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlExactDateFilterRanges
        {
            get
            {
                return SR.GetString("UserControlExactDateFilterRanges",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlExactDateFilterShowtime
        {
            get
            {
                return SR.GetString("UserControlExactDateFilterShowtime",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlExactDateFilterStart
        {
            get
            {
                return SR.GetString("UserControlExactDateFilterStart",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlExactDateFilterStartDate
        {
            get
            {
                return SR.GetString("UserControlExactDateFilterStartDate",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlMultipleSelectionComboBoxContains
        {
            get
            {
                // The thirteen condition keys from Contains through StartsWith supply display text
                // only and carry no operator value. A caller that compares a selected string
                // against one of them must read both under the same UI culture, because the same
                // key can yield different text per culture.
                return SR.GetString("UserControlMultipleSelectionComboBoxContains",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlMultipleSelectionComboBoxEndsWith
        {
            get
            {
                return SR.GetString("UserControlMultipleSelectionComboBoxEndsWith",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlMultipleSelectionComboBoxExclude
        {
            get
            {
                return SR.GetString("UserControlMultipleSelectionComboBoxExclude",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlMultipleSelectionComboBoxInclude
        {
            get
            {
                return SR.GetString("UserControlMultipleSelectionComboBoxInclude",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlMultipleSelectionComboBoxInclusion
        {
            get
            {
                return SR.GetString("UserControlMultipleSelectionComboBoxInclusion",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlMultipleSelectionComboBoxIsBetween
        {
            get
            {
                return SR.GetString("UserControlMultipleSelectionComboBoxIsBetween",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlMultipleSelectionComboBoxIsEmpty
        {
            get
            {
                // IsEmpty and IsNull, with their negated forms below, are four separate keys. The
                // getters do not derive a negated text from its positive one.
                return SR.GetString("UserControlMultipleSelectionComboBoxIsEmpty",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlMultipleSelectionComboBoxIsNotBetween
        {
            get
            {
                return SR.GetString("UserControlMultipleSelectionComboBoxIsNotBetween",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlMultipleSelectionComboBoxIsNotEmpty
        {
            get
            {
                return SR.GetString("UserControlMultipleSelectionComboBoxIsNotEmpty",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlMultipleSelectionComboBoxIsNotNull
        {
            get
            {
                return SR.GetString("UserControlMultipleSelectionComboBoxIsNotNull",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlMultipleSelectionComboBoxIsNull
        {
            get
            {
                return SR.GetString("UserControlMultipleSelectionComboBoxIsNull",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlMultipleSelectionComboBoxNotContains
        {
            get
            {
                return SR.GetString("UserControlMultipleSelectionComboBoxNotContains",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlMultipleSelectionComboBoxStartsWith
        {
            get
            {
                return SR.GetString("UserControlMultipleSelectionComboBoxStartsWith",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlTopLevelRecordHeaderTextAnd
        {
            get
            {
                // The top-level record header texts follow the same lookup. Each key is read at
                // access time, so a header built from several of these properties makes one lookup
                // per property.
                return SR.GetString("UserControlTopLevelRecordHeaderTextAnd",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlTopLevelRecordHeaderTextCount
        {
            get
            {
                return SR.GetString("UserControlTopLevelRecordHeaderTextCount",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlTopLevelRecordHeaderTextFields
        {
            get
            {
                return SR.GetString("UserControlTopLevelRecordHeaderTextFields",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlTopLevelRecordHeaderTextList
        {
            get
            {
                return SR.GetString("UserControlTopLevelRecordHeaderTextList",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlTopLevelRecordHeaderTextMeasure
        {
            get
            {
                return SR.GetString("UserControlTopLevelRecordHeaderTextMeasure",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlTopLevelRecordHeaderTextMode
        {
            get
            {
                return SR.GetString("UserControlTopLevelRecordHeaderTextMode",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlTopLevelRecordHeaderTextShowOthersGroup
        {
            get
            {
                return SR.GetString("UserControlTopLevelRecordHeaderTextShowOthersGroup",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlTopLevelRecordHeaderTextSummary
        {
            get
            {
                return SR.GetString("UserControlTopLevelRecordHeaderTextSummary",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlTopLevelRecordHeaderTextTopNValues
        {
            get
            {
                // The key contains a literal "N". This getter does not substitute any count into
                // the returned text.
                return SR.GetString("UserControlTopLevelRecordHeaderTextTopNValues",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsAutoSaveDiscard
        {
            get
            {
                // The auto-save discard, load, message and title texts are four independent
                // lookups. A dialog assembled from them reads the UI culture four times.
                return SR.GetString("UserControlsAutoSaveDiscard",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsAutoSaveLoad
        {
            get
            {
                return SR.GetString("UserControlsAutoSaveLoad",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsAutoSaveMessage
        {
            get
            {
                return SR.GetString("UserControlsAutoSaveMessage",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsAutoSaveTitle
        {
            get
            {
                return SR.GetString("UserControlsAutoSaveTitle",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsChangeMeasureFormatUserControlHeaderTextCurrencyFormat
        {
            get
            {
                // The header-text keys use the "UserControls" prefix and spell out "UserControl"
                // in the middle. This literal must match the resource entry character for
                // character.
                return SR.GetString("UserControlsChangeMeasureFormatUserControlHeaderTextCurrencyFormat",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsChangeMeasureFormatUserControlHeaderTextMeasureFormat
        {
            get
            {
                return SR.GetString("UserControlsChangeMeasureFormatUserControlHeaderTextMeasureFormat",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsChangeMeasureFormatUserControlHeaderTextMeasureType
        {
            get
            {
                return SR.GetString("UserControlsChangeMeasureFormatUserControlHeaderTextMeasureType",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsChangeMeasureFormatUserControlHeaderTextPrecision
        {
            get
            {
                return SR.GetString("UserControlsChangeMeasureFormatUserControlHeaderTextPrecision",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsChangeMeasureFormatUCHeaderTextPreview
        {
            get
            {
                // This key uses the shortened "UC" form, while its neighbours spell out
                // "UserControl". The lookup needs the literal exactly as written, so spelling it
                // out would request a different entry.
                return SR.GetString("UserControlsChangeMeasureFormatUCHeaderTextPreview",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsChangeMeasureFormatUserControlHeaderTextUnit
        {
            get
            {
                return SR.GetString("UserControlsChangeMeasureFormatUserControlHeaderTextUnit",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsChangeMeasureFormatUserControlMeasureTypeValueCurrency
        {
            get
            {
                // The measure-type value keys (Currency here, Unit, Number and Percentage below)
                // are spread through the class rather than declared together. Declaration order
                // has no effect on lookups.
                return SR.GetString("UserControlsChangeMeasureFormatUserControlMeasureTypeValueCurrency", CultureInfo.CurrentUICulture);
            }
        }

        public static string NullValueFormatDefault
        {
            get
            {
                // The four NullValueFormat keys (Default, Null, Hide, Custom) are separate from
                // the UserControlsCustomizeNullValueHeaderText keys further down. Each is its own
                // lookup, so the two sets can hold different wording for similar options.
                return SR.GetString("NullValueFormatDefault", CultureInfo.CurrentUICulture);
            }
        }

        public static string NullValueFormatNull
        {
            get
            {
                return SR.GetString("NullValueFormatNull", CultureInfo.CurrentUICulture);
            }
        }

        public static string NullValueFormatHide
        {
            get
            {
                return SR.GetString("NullValueFormatHide", CultureInfo.CurrentUICulture);
            }
        }

        public static string NullValueFormatCustom
        {
            get
            {
                return SR.GetString("NullValueFormatCustom", CultureInfo.CurrentUICulture);
            }
        }

        public static string GridConditionalGradColor
        {
            get
            {
                // Despite "Color" in its key, this getter returns the looked-up string, not a
                // color value. Any conversion would have to happen at the call site.
                return SR.GetString("GridConditionalGradColor", CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsChangeMeasureFormatUserControlMeasureTypeValueUnit
        {
            get
            {
                // This getter reads the "Unit" measure-type entry. It is declared apart from its
                // Currency sibling, which makes no difference to the call.
                return SR.GetString("UserControlsChangeMeasureFormatUserControlMeasureTypeValueUnit",CultureInfo.CurrentUICulture);
            }
        }

        public static string ExpressionEditorAll
        {
            get
            {
                // The expression-editor keys share a prefix and are otherwise independent. Each
                // read goes to SR.GetString with the current UI culture.
                return SR.GetString("ExpressionEditorAll", CultureInfo.CurrentUICulture);
            }
        }

        public static string ExpressionEditorNumber
        {
            get
            {
                return SR.GetString("ExpressionEditorNumber", CultureInfo.CurrentUICulture);
            }
        }

        public static string ExpressionEditorText
        {
            get
            {
                return SR.GetString("ExpressionEditorText", CultureInfo.CurrentUICulture);
            }
        }

        public static string ExpressionEditorDate
        {
            get
            {
                return SR.GetString("ExpressionEditorDate", CultureInfo.CurrentUICulture);
            }
        }

        public static string ExpressionEditorNumbers
        {
            get
            {
                // "ExpressionEditorNumbers" differs from "ExpressionEditorNumber" only by its
                // final letter, yet they are two distinct entries. Choosing the wrong property
                // returns the other entry's text without any error from this class.
                return SR.GetString("ExpressionEditorNumbers", CultureInfo.CurrentUICulture);
            }
        }

        public static string ExpressionEditorAggregation
        {
            get
            {
                return SR.GetString("ExpressionEditorAggregation", CultureInfo.CurrentUICulture);
            }
        }

        public static string ExpressionEditorConditional
        {
            get
            {
                return SR.GetString("ExpressionEditorConditional", CultureInfo.CurrentUICulture);
            }
        }

        public static string ExpressionEditorLogical
        {
            get
            {
                return SR.GetString("ExpressionEditorLogical", CultureInfo.CurrentUICulture);
            }
        }

        public static string ExpressionEditorString
        {
            get
            {
                return SR.GetString("ExpressionEditorString", CultureInfo.CurrentUICulture);
            }
        }

        public static string ExpressionEditorRow
        {
            get
            {
                return SR.GetString("ExpressionEditorRow", CultureInfo.CurrentUICulture);
            }
        }

        public static string MainWindowMinimize
        {
            get
            {
                // The minimize, maximize, restore-down and close texts are four separate keys.
                // Each read only returns text and does not change the window state.
                return SR.GetString("MainWindowMinimize", CultureInfo.CurrentUICulture);
            }
        }

        public static string MainWindowMaximize
        {
            get
            {
                return SR.GetString("MainWindowMaximize", CultureInfo.CurrentUICulture);
            }
        }

        public static string MainWindowRestoreDown
        {
            get
            {
                return SR.GetString("MainWindowRestoreDown", CultureInfo.CurrentUICulture);
            }
        }

        public static string ManageAccounts
        {
            get
            {
                // This key is exactly "ManageAccounts", with no "MainWindow" prefix, even though
                // it is declared among the main-window getters.
                return SR.GetString("ManageAccounts", CultureInfo.CurrentUICulture);
            }
        }

        public static string MainWindowClose
        {
            get
            {
                return SR.GetString("MainWindowClose", CultureInfo.CurrentUICulture);
            }
        }

        public static string ExpressionEditorFilter
        {
            get
            {
                // Declared after the main-window getters rather than with the other
                // expression-editor keys. Placement has no effect on which entry is read.
                return SR.GetString("ExpressionEditorFilter", CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsChangeMeasureFormatUserControlMeasureTypeValueNumber
        {
            get
            {
                return SR.GetString("UserControlsChangeMeasureFormatUserControlMeasureTypeValueNumber",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsChangeMeasureFormatUCMeasureTypeValuePercentage
        {
            get
            {
                // This is the second key in the class to use the "UC" abbreviation. The literal
                // must stay as written to match its entry.
                return SR.GetString("UserControlsChangeMeasureFormatUCMeasureTypeValuePercentage",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsChangeMeasureFormatUserControlUnitValueLakhs
        {
            get
            {
                // The six unit keys (Lakhs, Millions, Crores, Billions, Ones, Thousands) are
                // declared in no numeric order. The class supplies only their text, so any
                // ordering in a list comes from the caller.
                return SR.GetString("UserControlsChangeMeasureFormatUserControlUnitValueLakhs",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsChangeMeasureFormatUserControlUnitValueMillions
        {
            get
            {
                return SR.GetString("UserControlsChangeMeasureFormatUserControlUnitValueMillions",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsChangeMeasureFormatUserControlUnitValueCrores
        {
            get
            {
                return SR.GetString("UserControlsChangeMeasureFormatUserControlUnitValueCrores",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsChangeMeasureFormatUserControlUnitValueBillions
        {
            get
            {
                return SR.GetString("UserControlsChangeMeasureFormatUserControlUnitValueBillions",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsChangeMeasureFormatUserControlUnitValueOnes
        {
            get
            {
                return SR.GetString("UserControlsChangeMeasureFormatUserControlUnitValueOnes",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsChangeMeasureFormatUserControlUnitValueThousands
        {
            get
            {
                return SR.GetString("UserControlsChangeMeasureFormatUserControlUnitValueThousands",CultureInfo.CurrentUICulture);
            }
        }

        public static string JsonSchemaDesignerAlertSchemaSelection
        {
            get
            {
                // The JSON schema designer alerts return message text only. Showing a dialog or
                // stopping an operation is left to the code that reads them.
                return SR.GetString("JsonSchemaDesignerAlertSchemaSelection",CultureInfo.CurrentUICulture);
            }
        }

        public static string JsonSchemaDesignerAlertSameTableName
        {
            get
            {
                return SR.GetString("JsonSchemaDesignerAlertSameTableName", CultureInfo.CurrentUICulture);
            }
        }

        public static string InvalidJsonDataTitle
        {
            get
            {
                // InvalidJsonData and JsonTableCreationError each come as a separate Title key and
                // Message key. A dialog built from a pair makes two lookups, and a UI culture
                // change between the two reads would give a title and a message in different
                // languages.
                return SR.GetString("InvalidJsonDataTitle", CultureInfo.CurrentUICulture);
            }
        }

        public static string InvalidJsonDataMessage
        {
            get
            {
                return SR.GetString("InvalidJsonDataMessage", CultureInfo.CurrentUICulture);
            }
        }

        public static string JsonTableCreationErrorTitle
        {
            get
            {
                return SR.GetString("JsonTableCreationErrorTitle", CultureInfo.CurrentUICulture);
            }
        }

        public static string JsonTableCreationErrorMessage
        {
            get
            {
                return SR.GetString("JsonTableCreationErrorMessage", CultureInfo.CurrentUICulture);
            }
        }

        public static string JsonSchemaDesignerAlertInvalidTableName
        {
            get
            {
                return SR.GetString("JsonSchemaDesignerAlertInvalidTableName",CultureInfo.CurrentUICulture);
            }
        }

        public static string JsonSchemaDesignerCreateTableSchema
        {
            get
            {
                return SR.GetString("JsonSchemaDesignerCreateTableSchema",CultureInfo.CurrentUICulture);
            }
        }

        public static string JsonSchemaDesignerToolTipCreateTableSchema
        {
            get
            {
                // The create and remove tooltip keys are distinct from the
                // "JsonSchemaDesignerCreateTableSchema" entry above. A button label and its
                // tooltip can therefore carry different wording.
                return SR.GetString("JsonSchemaDesignerToolTipCreateTableSchema",CultureInfo.CurrentUICulture);
            }
        }

        public static string JsonSchemaDesignerToolTipRemoveTableSchema
        {
            get
            {
                return SR.GetString("JsonSchemaDesignerToolTipRemoveTableSchema",CultureInfo.CurrentUICulture);
            }
        }

        public static string JsonSchemaDesignerTableName
        {
            get
            {
                return SR.GetString("JsonSchemaDesignerTableName",CultureInfo.CurrentUICulture);
            }
        }

        public static string JsonSchemaDesignerTitle
        {
            get
            {
                return SR.GetString("JsonSchemaDesignerTitle",CultureInfo.CurrentUICulture);
            }
        }

        public static string JsonSchemaDesignerSelectAllText
        {
            get
            {
                // "JsonSchemaDesignerSelectAllText" is unrelated to the UserFilterCheckAll or
                // CustomizeFilter check-all keys. Each of the three is a separate entry.
                return SR.GetString("JsonSchemaDesignerSelectAllText",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsCustomizeFilterHeaderTextCheckAll
        {
            get
            {
                // "UserControlsCustomizeFilterHeaderTextCheckAll" and "UserFilterCheckAll" are
                // different keys. They can hold different translations even where the wording
                // looks alike.
                return SR.GetString("UserControlsCustomizeFilterHeaderTextCheckAll",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsCustomizeFilterHeaderTextCustomizeFilter
        {
            get
            {
                return SR.GetString("UserControlsCustomizeFilterHeaderTextCustomizeFilter",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsCustomizeFilterWatermarkTextSearchHere
        {
            get
            {
                // The watermark text is returned as a plain string. The getter attaches no
                // watermark behaviour to any control.
                return SR.GetString("UserControlsCustomizeFilterWatermarkTextSearchHere",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsCustomizeNullValueHeaderTextAddCustomText
        {
            get
            {
                // The four customize-null-value header keys follow the same pattern: one literal,
                // one culture read, one lookup per access.
                return SR.GetString("UserControlsCustomizeNullValueHeaderTextAddCustomText",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsCustomizeNullValueHeaderTextHideNullValues
        {
            get
            {
                return SR.GetString("UserControlsCustomizeNullValueHeaderTextHideNullValues",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsCustomizeNullValueHeaderTextShowAsDefault
        {
            get
            {
                return SR.GetString("UserControlsCustomizeNullValueHeaderTextShowAsDefault",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsCustomizeNullValueHeaderTextShowAsNull
        {
            get
            {
                return SR.GetString("UserControlsCustomizeNullValueHeaderTextShowAsNull",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsDashboardDescription
        {
            get
            {
                // The dashboard description and title keys are read independently. Each returns
                // fixed resource text, not the name of any particular dashboard.
                return SR.GetString("UserControlsDashboardDescription",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsDashboardTitle
        {
            get
            {
                return SR.GetString("UserControlsDashboardTitle",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsMasterFilterActionAddMaster
        {
            get
            {
                // The master-filter action keys from here down share a prefix. Most of the later
                // ones also contain "ActionFilter", and that segment is part of the exact literal
                // each lookup needs.
                return SR.GetString("UserControlsMasterFilterActionAddMaster",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsMasterFilterActionChooseWidgets
        {
            get
            {
                return SR.GetString("UserControlsMasterFilterActionChooseWidgets",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsMasterFilterActionFilterAddWidget
        {
            get
            {
                return SR.GetString("UserControlsMasterFilterActionFilterAddWidget",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsMasterFilterActionFilterChooseMaster
        {
            get
            {
                return SR.GetString("UserControlsMasterFilterActionFilterChooseMaster",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsMasterFilterActionFilterDiscard
        {
            get
            {
                return SR.GetString("UserControlsMasterFilterActionFilterDiscard",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsMasterFilterActionFilterEditFilter
        {
            get
            {
                return SR.GetString("UserControlsMasterFilterActionFilterEditFilter",CultureInfo.CurrentUICulture);
            }
        }

        public static string FromLabelForDatepicker
        {
            get
            {
                // The from and to labels are two keys. Both are read under the UI culture, not the
                // formatting culture that a date picker may use to display the dates themselves.
                return SR.GetString("FromLabelForDatepicker", CultureInfo.CurrentUICulture);
            }
        }

        public static string ToLabelForDatepicker
        {
            get
            {
                return SR.GetString("ToLabelForDatepicker", CultureInfo.CurrentUICulture);
            }
        }

        public static string DaysOfWeekSu 
        {
            get
            {
                // The seven day keys run Su through Sa in Sunday-first declaration order, which
                // has no runtime effect. These come from the resource set, not from the culture's
                // DateTimeFormatInfo day names, so their wording depends on the resource entries.
                return SR.GetString("DaysOfWeekSu", CultureInfo.CurrentUICulture);
            }
        }

        public static string DaysOfWeekMo 
        {
            get
            {
                return SR.GetString("DaysOfWeekMo", CultureInfo.CurrentUICulture);
            }
        }

        public static string DaysOfWeekTu 
        { 
            get
            {
                return SR.GetString("DaysOfWeekTu", CultureInfo.CurrentUICulture);
            }
        }

        public static string DaysOfWeekWe 
        {
            get
            {
                return SR.GetString("DaysOfWeekWe", CultureInfo.CurrentUICulture);
            }
        }

        public static string DaysOfWeekTh
        {
            get
            {
                return SR.GetString("DaysOfWeekTh", CultureInfo.CurrentUICulture);
            }
        }

        public static string DaysOfWeekFr 
        {
            get
            {
                return SR.GetString("DaysOfWeekFr", CultureInfo.CurrentUICulture);
            }
        }

        public static string DaysOfWeekSa
        {
            get
            {
                return SR.GetString("DaysOfWeekSa", CultureInfo.CurrentUICulture);
            }
        }

        public static string MonthNamesJan 
        {
            get
            {
                // The twelve month keys run Jan through Dec. Like the day keys, they are resource
                // entries rather than DateTimeFormatInfo.MonthNames, so calendar data for the
                // culture does not change what they return.
                return SR.GetString("MonthNamesJan", CultureInfo.CurrentUICulture);
            }
        }

        public static string MonthNamesFeb 
        {
            get
            {
                return SR.GetString("MonthNamesFeb", CultureInfo.CurrentUICulture);
            }
        }

        public static string MonthNamesMar 
        {
            get
            {
                return SR.GetString("MonthNamesMar", CultureInfo.CurrentUICulture);
            }
        }

        public static string MonthNamesApr 
        {
            get
            {
                return SR.GetString("MonthNamesApr", CultureInfo.CurrentUICulture);
            }
        }

        public static string MonthNamesMay
        {
            get
            {
                // The key is "MonthNamesMay". It follows the same three-letter pattern as the
                // other eleven month keys.
                return SR.GetString("MonthNamesMay", CultureInfo.CurrentUICulture);
            }
        }

        public static string MonthNamesJun 
        {
            get
            {
                return SR.GetString("MonthNamesJun", CultureInfo.CurrentUICulture);
            }
        }

        public static string MonthNamesJul 
        {
            get
            {
                return SR.GetString("MonthNamesJul", CultureInfo.CurrentUICulture);
            }
        }

        public static string MonthNamesAug 
        {
            get
            {
                return SR.GetString("MonthNamesAug", CultureInfo.CurrentUICulture);
            }
        }

        public static string MonthNamesSep 
        {
            get
            {
                return SR.GetString("MonthNamesSep", CultureInfo.CurrentUICulture);
            }
        }

        public static string MonthNamesOct 
        {
            get
            {
                return SR.GetString("MonthNamesOct", CultureInfo.CurrentUICulture);
            }
        }

        public static string MonthNamesNov 
        {
            get
            {
                return SR.GetString("MonthNamesNov", CultureInfo.CurrentUICulture);
            }
        }

        public static string MonthNamesDec 
        {
            get
            {
                return SR.GetString("MonthNamesDec", CultureInfo.CurrentUICulture);
            }
        }

        public static string RelativeCustom
        {
            get
            {
                // "RelativeCustom" has no prefix tying it to the relative-date getters at the top
                // of the class. It is read like any other key.
                return SR.GetString("RelativeCustom", CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsMasterFilterActionFilterErrorAlreadyEditing
        {
            get
            {
                // The master-filter error keys hold message text only. Reading one does not check
                // any condition; deciding when an error applies is up to the caller.
                return SR.GetString("UserControlsMasterFilterActionFilterErrorAlreadyEditing",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsMasterFilterActionFilterErrorAlreadyPresent
        {
            get
            {
                return SR.GetString("UserControlsMasterFilterActionFilterErrorAlreadyPresentSsas_AxisElementBox_Targetvalue_Alert_Message",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsMasterFilterActionFilterErrorCannotBeEmpty
        {
            get
            {
                // Returns the message for an empty value. No emptiness test is made in this
                // getter.
                return SR.GetString("UserControlsMasterFilterActionFilterErrorCannotBeEmpty",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsMasterFilterActionFilterErrorCommit
        {
            get
            {
                return SR.GetString("UserControlsMasterFilterActionFilterErrorCommit",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsMasterFilterActionFilterErrorNoMasters
        {
            get
            {
                return SR.GetString("UserControlsMasterFilterActionFilterErrorNoMasters",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsMasterFilterActionFilterErrorNoMoreMasters
        {
            get
            {
                return SR.GetString("UserControlsMasterFilterActionFilterErrorNoMoreMasters",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsMasterFilterActionFilterNewFilter
        {
            get
            {
                return SR.GetString("UserControlsMasterFilterActionFilterNewFilter",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsMasterFilterActionFilterNewFilterEmpty
        {
            get
            {
                // "UserControlsMasterFilterActionFilterNewFilter", "…NewFilterEmpty" and
                // "…NewFilterExist" are three separate keys that differ only in their endings, so
                // each call site must pick the exact property it needs.
                return SR.GetString("UserControlsMasterFilterActionFilterNewFilterEmpty",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsMasterFilterActionFilterNewFilterExist
        {
            get
            {
                return SR.GetString("UserControlsMasterFilterActionFilterNewFilterExist",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsMasterFilterActionFilterRemoveFilter
        {
            get
            {
                return SR.GetString("UserControlsMasterFilterActionFilterRemoveFilter",CultureInfo.CurrentUICulture);
            }
        }

        public static string UserControlsMasterFilterActionFilterRemoveWidget
        {
            get
            {
                // The remove-widget text is the last key in the class. Like every getter here, it
                // looks up its text under CultureInfo.CurrentUICulture and does not remove
                // anything.
                return SR.GetString("UserControlsMasterFilterActionFilterRemoveWidget",CultureInfo.CurrentUICulture);
            }
        }
    }
}
