/*
 * Exposes a set of named text values as read-only static string properties. Each getter hands a
 * fixed key literal and System.Globalization.CultureInfo.CurrentUICulture to SR.GetString and
 * returns that result unchanged. The class declares no fields, so nothing is cached between reads
 * and it keeps no state of its own. Properties can be read at any time and in any order, and every
 * read is an independent call with no setup step first.
 */
using System.Globalization;
using System.Text;

namespace DashboardApplication.Localization
{
    public static partial class ResourceWrapper
    {
        /// <summary>
        /// CurrentUICulture is read at the moment of each access rather than stored. If code
        /// switches the thread's UI culture between two reads of this property, the second read
        /// passes the new culture to SR.GetString without any reset of this class.
        /// </summary>
        public static string DataPreviewRowsRetrieved
        {
            get
            {
                // Only the key literal reaches SR.GetString, not the property name. Renaming the
                // property leaves the requested key as it was, while editing the literal changes
                // which entry is requested. Exceptions thrown by the call are not caught here and
                // go straight to whoever read the property.
                return SR.GetString("DataPreviewRowsRetrieved", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataPreviewStartingPreview
        {
            get
            {
                // CurrentUICulture is tracked per thread, so a read made on a worker thread passes
                // that thread's UI culture, which may differ from the culture of the thread that
                // shows the text.
                return SR.GetString("DataPreviewStartingPreview", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataPreviewTablePreview
        {
            get
            {
                // No null check or fallback follows the call, so whatever SR.GetString returns,
                // including null if it returns that, reaches the caller as-is.
                return SR.GetString("DataPreviewTablePreview", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataPreviewViewWorkbook
        {
            get
            {
                return SR.GetString("DataPreviewViewWorkbook", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataPreviewWindowTitle
        {
            get
            {
                return SR.GetString("DataPreviewWindowTitle", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The header-text properties use keys spelled the same as their property names. A text
        /// search for either spelling therefore finds both the property and its key.
        /// </summary>
        public static string DataSetControlHeaderTextDimensions
        {
            get
            {
                return SR.GetString("DataSetControlHeaderTextDimensions", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSetControlHeaderTextExpressionFields
        {
            get
            {
                return SR.GetString("DataSetControlHeaderTextExpressionFields", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSetControlHeaderTextMeasure
        {
            get
            {
                return SR.GetString("DataSetControlHeaderTextMeasure", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// BeginsWith and EndsWith are looked up under two separate keys. Neither value is built
        /// from the other here, so changing one key has no effect on the other property.
        /// </summary>
        public static string DataSetControlsBeginsWithWiseSearch
        {
            get
            {
                return SR.GetString("DataSetControlsBeginsWithWiseSearch", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSetControlsEndsWithWiseSearch
        {
            get
            {
                return SR.GetString("DataSetControlsEndsWithWiseSearch", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The result is returned without string.Format or any other processing. Any substitution
        /// of values into the text has to be done by the caller after reading the property.
        /// </summary>
        public static string DataSourceAlertZeroTable
        {
            get
            {
                return SR.GetString("DataSourceAlertZeroTable", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceOrder
        {
            get
            {
                return SR.GetString("DataSourceOrder", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// DashboardAlreadyExists and DataSourceAlreadyExists fetch different keys, even though
        /// they sit side by side. Each is a separate call with its own literal.
        /// </summary>
        public static string DashboardAlreadyExists
        {
            get
            {
                return SR.GetString("DashboardAlreadyExists", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceAlreadyExists
        {
            get
            {
                return SR.GetString("DataSourceAlreadyExists", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceContainsSpecialCharacter
        {
            get
            {
                return SR.GetString("DataSourceContainsSpecialCharacter", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceDesignViewText
        {
            get
            {
                return SR.GetString("DataSourceDesignViewText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceCodeViewText
        {
            get
            {
                return SR.GetString("DataSourceCodeViewText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The literal passed here is DatasourceBack, with a lowercase s. It does not match the
        /// property name's spelling DataSourceBack, so a case-sensitive search for the property
        /// name will not turn up this key.
        /// </summary>
        public static string DataSourceBack
        {
            get
            {
                return SR.GetString("DatasourceBack", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The design-view and query-view warnings are fetched under distinct keys. This code does
        /// not pick between them, so the caller decides which of the two to read.
        /// </summary>
        public static string DataSourceChangeDesignViewWarningMessage
        {
            get
            {
                return SR.GetString("DataSourceChangeDesignViewWarningMessage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceChangeQueryViewWarningMessage
        {
            get
            {
                return SR.GetString("DataSourceChangeQueryViewWarningMessage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceConnect
        {
            get
            {
                return SR.GetString("DataSourceConnect", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Whatever text comes back is returned as a whole string. Any prefixing of a name with it,
        /// or joining it to other text, is done by the caller rather than here.
        /// </summary>
        public static string DataSourceCopyOf
        {
            get
            {
                return SR.GetString("DataSourceCopyOf", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceCreateQuery
        {
            get
            {
                return SR.GetString("DataSourceCreateQuery", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceImportedText
        {
            get
            {
                return SR.GetString("DataSourceImportedText", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceEditQuery
        {
            get
            {
                return SR.GetString("DataSourceEditQuery", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The MsSql and MySql server-name properties differ only in their key suffix. Each still
        /// makes its own call with its own literal, so adding another server kind means adding
        /// another property with a new key.
        /// </summary>
        public static string DataSourceOdbcServerNameMsSql
        {
            get
            {
                return SR.GetString("DataSourceOdbcServerNameMsSql", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceOdbcServerNameMySql
        {
            get
            {
                return SR.GetString("DataSourceOdbcServerNameMySql", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceQuery
        {
            get
            {
                return SR.GetString("DataSourceQuery", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceReconnect
        {
            get
            {
                return SR.GetString("DataSourceReconnect", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceRemoveColumnDoYouWantToContinue
        {
            get
            {
                return SR.GetString("DataSourceRemoveColumnDoYouWantToContinue", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceRemoveColumnRow
        {
            get
            {
                return SR.GetString("DataSourceRemoveColumnRow", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceRemoveColumnWarningMessage
        {
            get
            {
                return SR.GetString("DataSourceRemoveColumnWarningMessage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The plain key and the key with the WithName suffix are read independently. Nothing here
        /// derives one from the other or chooses between them.
        /// </summary>
        public static string LogOnSettingRemoveCurrentUserWarningMessage
        {
            get
            {
                return SR.GetString("LogOnSettingRemoveCurrentUserWarningMessage", System.Globalization.CultureInfo.CurrentUICulture);
            }

        }
        /// <summary>
        /// The blank line inside this property's body is layout only and does not change the
        /// getter.
        /// </summary>
        public static string LogOnSettingRemoveCurrentUserWarningMessageWithName
        {
            get
            {
                return SR.GetString("LogOnSettingRemoveCurrentUserWarningMessageWithName", System.Globalization.CultureInfo.CurrentUICulture);
            }

        }
        public static string DataSourceRun
        {
            get
            {
                return SR.GetString("DataSourceRun", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Like every getter in the class, this one takes no arguments. Nothing about the missing
        /// table or its context is passed along, so only the fixed key and the culture decide the
        /// result.
        /// </summary>
        public static string DataSourceTableNotFound
        {
            get
            {
                return SR.GetString("DataSourceTableNotFound", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceWizardTestConnectionTooltip
        {
            get
            {
                return SR.GetString("DataSourceWizardTestConnectionTooltip", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Returns text only; this getter does not itself check any name against a restriction. The
        /// string it returns carries no behavior beyond its content.
        /// </summary>
        public static string DataSourceNameRestriction
        {
            get
            {
                return SR.GetString("DataSourceNameRestriction", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceOptionStoredProcedure
        {
            get
            {
                return SR.GetString("DataSourceOptionStoredProcedure", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceOptionTables
        {
            get
            {
                return SR.GetString("DataSourceOptionTables", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceToolBarExtractData
        {
            get
            {
                return SR.GetString("DataSourceToolBarExtractData", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceToolBarHeaderTextBackToDashboard
        {
            get
            {
                return SR.GetString("DataSourceToolBarHeaderTextBackToDashboard", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceToolBarUserControlRefresh
        {
            get
            {
                return SR.GetString("DataSourceToolBarUserControlRefresh", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceWizardRecentlyLoaded
        {
            get
            {
                return SR.GetString("DataSourceWizardRecentlyLoaded", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceWizardTestConnection
        {
            get
            {
                return SR.GetString("DataSourceWizardTestConnection", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The argument list is split over two lines here. It is the same two-argument call, key
        /// and CurrentUICulture, used by the single-line getters.
        /// </summary>
        public static string DataSourceWizardWebDataConnectorTitle
        {
            get
            {
                return SR.GetString("DataSourceWizardWebDataConnectorTitle",
                                    System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceWizardWebDataConnector
        {
            get
            {
                return SR.GetString("DataSourceWizardWebDataConnector",
                                    System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Each of the web-data-connector properties passes its own full key literal. A shared
        /// prefix between key names does not create any grouping in how they are looked up.
        /// </summary>
        public static string DataSourceWizardWebDataConnectorRestApi
        {
            get
            {
                return SR.GetString("DataSourceWizardWebDataConnectorRestApi",
                                    System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceWizardWebDataConnectorType
        {
            get
            {
                return SR.GetString("DataSourceWizardWebDataConnectorType",
                                    System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceWizardWebDataConnectorProvider
        {
            get
            {
                return SR.GetString("DataSourceWizardWebDataConnectorProvider",
                                    System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DataSourceWizardWebDataConnectorAzureAccess
        {
            get
            {
                return SR.GetString("DataSourceWizardWebDataConnectorAzureAccess",
                                    System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The value is a plain string. This getter does no parsing or conversion of it into any
        /// type value.
        /// </summary>
        public static string DefaultDataType
        {
            get
            {
                return SR.GetString("DefaultDataType", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DeleteAlertBoxDeleteFromProject
        {
            get
            {
                return SR.GetString("DeleteAlertBoxDeleteFromProject", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// DeleteAlertBox1 and DeleteAlertBox2 fetch two separate keys. Nothing here concatenates
        /// them, so any combined message is assembled by whoever reads both.
        /// </summary>
        public static string DeleteAlertBox1
        {
            get
            {
                return SR.GetString("DeleteAlertBox1", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DeleteAlertBox2
        {
            get
            {
                return SR.GetString("DeleteAlertBox2", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DeleteCapsButton
        {
            get
            {
                return SR.GetString("DeleteCapsButton", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The two merged-table delete properties are independent lookups. Reading one does not
        /// trigger a read of the other.
        /// </summary>
        public static string DeleteMergedTableWithExpressionFields
        {
            get
            {
                return SR.GetString("DeleteMergedTableWithExpressionFields", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DeleteMergedTableWithFilterColumns
        {
            get
            {
                return SR.GetString("DeleteMergedTableWithFilterColumns", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The arithmetic description properties are plain getters with no operator logic. Each
        /// returns text only and performs no arithmetic.
        /// </summary>
        public static string DescriptionArithmeticAdd
        {
            get
            {
                return SR.GetString("DescriptionArithmeticAdd", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DescriptionArithmeticDivide
        {
            get
            {
                return SR.GetString("DescriptionArithmeticDivide", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DescriptionArithmeticModulus
        {
            get
            {
                return SR.GetString("DescriptionArithmeticModulus", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DescriptionArithmeticMultiply
        {
            get
            {
                return SR.GetString("DescriptionArithmeticMultiply", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DescriptionArithmeticSubtract
        {
            get
            {
                return SR.GetString("DescriptionArithmeticSubtract", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }

        /// <summary>
        /// The getter does no error handling of its own. A failure inside SR.GetString surfaces as
        /// an exception at the read site, not as an empty string.
        /// </summary>
        public static string DeserializationError
        {
            get
            {
                return SR.GetString("DeserializationError", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The three tab context-menu properties are separate reads. Showing all three menu entries
        /// costs three calls to SR.GetString, one per property.
        /// </summary>
        public static string DesignerTabContextMenuClose
        {
            get
            {
                return SR.GetString("DesignerTabContextMenuClose", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DesignerTabContextMenuCloseAll
        {
            get
            {
                return SR.GetString("DesignerTabContextMenuCloseAll", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DesignerTabContextMenuCloseAllButThis
        {
            get
            {
                return SR.GetString("DesignerTabContextMenuCloseAllButThis", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DownloadOpenInformation
        {
            get
            {
                return SR.GetString("DownloadOpenInformation", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string DoYouWishToContinue
        {
            get
            {
                return SR.GetString("DoYouWishToContinue", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string EditTitleToolTip
        {
            get
            {
                return SR.GetString("EditTitleToolTip", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string EnableMultipleLevelDrill
        {
            get
            {
                return SR.GetString("EnableMultipleLevelDrill", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        
        /// <summary>
        /// The error property and its Detail counterpart use different keys. A caller that shows
        /// both makes two reads and gets two independent results.
        /// </summary>
        public static string ErrorWhileLaunchingLinkedDashboard
        {
            get
            {
                return SR.GetString("ErrorWhileLaunchingLinkedDashboard", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ErrorWhileImportingDataSourceFromServer
        {
            get
            {
                return SR.GetString("ErrorWhileImportingDataSourceFromServer", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ErrorWhileLaunchingLinkedDashboardDetail
        {
            get
            {
                return SR.GetString("ErrorWhileLaunchingLinkedDashboardDetail", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ErrorMessageAtLinking
        {
            get
            {
                return SR.GetString("ErrorMessageAtLinking", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ErrorMessageAtLinkingDetail
        {
            get
            {
                return SR.GetString("ErrorMessageAtLinkingDetail", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The Excel-related properties each pair a base key with variants such as Message or
        /// Detail. Reading ExcelExceptionsProcessCannotAccess and
        /// ExcelExceptionsProcessCannotAccessMessage, for example, makes two separate calls with
        /// two different literals.
        /// </summary>
        public static string ExcelExceptionFriendlyAlertMessage
        {
            get
            {
                return SR.GetString("ExcelExceptionFriendlyAlertMessage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExcelExceptionWarningMessage
        {
            get
            {
                return SR.GetString("ExcelExceptionWarningMessage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExcelExceptionFriendlyAlertMessageForTableInformation
        {
            get
            {
                return SR.GetString("ExcelExceptionFriendlyAlertMessageForTableInformation", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExcelExceptionsNoWorkStream
        {
            get
            {
                return SR.GetString("ExcelExceptionsNoWorkStream", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExcelExceptionsNoWorkStreamMessage
        {
            get
            {
                return SR.GetString("ExcelExceptionsNoWorkStreamMessage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExcelExceptionsNoWorkStreamDetail
        {
            get
            {
                return SR.GetString("ExcelExceptionsNoWorkStreamDetail", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The key literal is passed exactly as written, including its length and casing. Changing
        /// any character in it requests a different key.
        /// </summary>
        public static string ExcelExceptionsOleAuthenticationDateConvertException
        {
            get
            {
                return SR.GetString("ExcelExceptionsOleAuthenticationDateConvertException", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExcelExceptionsOleAutoDateException
        {
            get
            {
                return SR.GetString("ExcelExceptionsOleAutoDateException", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExcelExceptionsOleAutomationDateExceptionMessage
        {
            get
            {
                return SR.GetString("ExcelExceptionsOleAutomationDateExceptionMessage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExcelExceptionsProcessCannotAccess
        {
            get
            {
                return SR.GetString("ExcelExceptionsProcessCannotAccess", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExcelExceptionsProcessCannotAccessMessage
        {
            get
            {
                return SR.GetString("ExcelExceptionsProcessCannotAccessMessage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExplorerUserInterfaceTitleInformation
        {
            get
            {
                return SR.GetString("ExplorerUserInterfaceTitleInformation", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExportDataGridExcel
        {
            get
            {
                return SR.GetString("ExportDataGridExcel", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExportDataSourceServer
        {
            get
            {
                return SR.GetString("ExportDataSourceServer", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExportSelectedItemExcel
        {
            get
            {
                return SR.GetString("ExportSelectedItemExcel", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The getters written on one line behave exactly like the multi-line ones: same call, same
        /// two arguments, same unprocessed return.
        /// </summary>
        public static string ExpressionInvalidFloatData
        {
            get { return SR.GetString("ExpressionInvalidFloatData", System.Globalization.CultureInfo.CurrentUICulture); }
        }
        public static string InvalidExpression
        {
            get { return SR.GetString("InvalidExpression", System.Globalization.CultureInfo.CurrentUICulture); }
        }
        public static string InvalidParameter
        {
            // The missing space before the culture argument is formatting only. The argument order
            // is unchanged: key first, then CurrentUICulture.
            get { return SR.GetString("InvalidParameter",System.Globalization.CultureInfo.CurrentUICulture ); }
        }
        public static string ExpressionFunctionEmailDescription
        {
            // The compact brace layout here does not alter the getter. It returns the call result
            // directly, like every other property.
            get {return SR.GetString("ExpressionFunctionEmailDescription",System.Globalization.CultureInfo.CurrentUICulture);}
        }
        public static string ExpressionNotContainsSpecialCharacter
        {
            get
            {
                return SR.GetString("ExpressionNotContainsSpecialCharacter", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The string returned is a message only. This getter does not inspect any expression or
        /// test whether one is empty.
        /// </summary>
        public static string ExpressionShouldNotEmpty
        {
            get
            {
                return SR.GetString("ExpressionShouldNotEmpty", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorCaptionNameAlertBoxMessage
        {
            get
            {
                return SR.GetString("ExpressionEditorCaptionNameAlertBoxMessage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorCaptionShouldNotContainsSpecialCharacter
        {
            get
            {
                return SR.GetString("ExpressionEditorCaptionShouldNotContainsSpecialCharacter", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorCaptionShouldNotEmpty
        {
            get
            {
                return SR.GetString("ExpressionEditorCaptionShouldNotEmpty", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorClearFiltersWhileUpdating
        {
            get
            {
                return SR.GetString("ExpressionEditorClearFiltersWhileUpdating", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorColumnNameAlertBoxMessage
        {
            get
            {
                return SR.GetString("ExpressionEditorColumnNameAlertBoxMessage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorConfiguredControlDeleteAlertMessage
        {
            get
            {
                return SR.GetString("ExpressionEditorConfiguredControlDeleteAlertMessage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The validation message properties only supply text for each outcome. Deciding which
        /// outcome applies, such as a missing bracket or an invalid column name, is outside this
        /// class.
        /// </summary>
        public static string ExpressionEditorExpressionValidationAlertMessageBracketMissing
        {
            get
            {
                return SR.GetString("ExpressionEditorExpressionValidationAlertMessageBracketMissing", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorExpressionValidationAlertMessageColumnNameBracketMissing
        {
            get
            {
                return SR.GetString("ExpressionEditorExpressionValidationAlertMessageColumnNameBracketMissing", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorExpressionValidationAlertMessageInvalidCalculation
        {
            get
            {
                return SR.GetString("ExpressionEditorExpressionValidationAlertMessageInvalidCalculation", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorExpressionValidationAlertMessageInvalidColumnName
        {
            get
            {
                return SR.GetString("ExpressionEditorExpressionValidationAlertMessageInvalidColumnName", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorExpressionValidationAlertMessageValidExpression
        {
            get
            {
                return SR.GetString("ExpressionEditorExpressionValidationAlertMessageValidExpression", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Each function-description property maps one name to one key literal. Documenting another
        /// function means adding another property with a new literal, following the same getter
        /// shape.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionAbsolute
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionAbsolute", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionAcos
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionAcos", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionAnd
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionAnd", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionAscii
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionAscii", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionAsin
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionAsin", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionAtan
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionAtan", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionAverage
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionAverage", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionChar
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionChar", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionConcat
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionConcat", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionContains
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionContains", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionCos
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionCos", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionCount
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionCount", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// DistinctCount and Count are separate entries with separate keys. Reading one never
        /// yields the other's text.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionDistinctCount
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionDistinctCount", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionDateAdd
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionDateAdd", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionDateDiff
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionDateDiff", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionDateName
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionDateName", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionDatePart
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionDatePart", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionDateSub
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionDateSub", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionDay
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionDay", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionDegrees
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionDegrees", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Division and Descending sit next to each other with unrelated keys. Their order in the
        /// class affects neither lookup.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionDivision
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionDivision", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionDescending
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionDescending", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionEndsWith
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionEndsWith", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionExponential
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionExponential", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionFirst
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionFirst", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionHour
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionHour", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionIF
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionIF", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionIsDate
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionIsDate", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionIsNotNull
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionIsNotNull", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionIsNull
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionIsNull", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Lag and Lead, like First and Last, are looked up independently. No description here is
        /// produced by changing another one's text.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionLag
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionLag", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionLast
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionLast", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionLead
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionLead", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionLeft
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionLeft", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionLength
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionLength", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionLog
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionLog", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionLookup
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionLookup", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionLower
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionLower", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionLTrim
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionLTrim", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionMax
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionMax", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionMin
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionMin", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionMinutes
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionMinutes", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionMonth
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionMonth", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionNot
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionNot", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Now and NowDate return description text only. Neither getter reads the clock, so the
        /// result does not depend on the time of the call.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionNow
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionNow", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionNowDate
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionNowDate", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        public static string ExpressionEditorFunctionDescriptionNull
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionNull", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// Index is placed between Null and NullIf rather than in alphabetical order. Declaration
        /// order within the class has no effect on any lookup.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionIndex
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionIndex", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        /// <summary>
        /// The last property follows the same pattern as the rest: a fixed key literal,
        /// CurrentUICulture read at call time, and the result returned directly.
        /// </summary>
        public static string ExpressionEditorFunctionDescriptionNullIf
        {
            get
            {
                return SR.GetString("ExpressionEditorFunctionDescriptionNullIf", System.Globalization.CultureInfo.CurrentUICulture);
            }
        }
        
    }
}
