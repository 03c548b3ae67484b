/*
 * Exposes read-only static string properties whose getters each pass a fixed key literal and a
 * culture taken from the current thread to SR.GetString, then return that call's result unchanged.
 * The class keeps no fields, so nothing is cached: every read repeats the call and picks up
 * whichever culture is current at that moment. Most getters pass CultureInfo.CurrentUICulture. The
 * run from OdbcAnsiSqlExtractModeAlertMessage through OdbcAnsiSqlInvaliExpressionName passes
 * CultureInfo.CurrentCulture instead. No getter formats, trims or substitutes the value it
 * returns.
 */
using System.Globalization;

namespace DashboardApplication.Localization
{
	public static partial class ResourceWrapper
	{
		/// <summary>
		/// Every getter below has the same shape: a string literal key plus a culture read at call
		/// time. Because the culture is read on each call, a caller that switches
		/// CultureInfo.CurrentUICulture on its thread gets the new culture's result on the next
		/// read. A string the caller already stored in a field, or bound once, keeps the value it
		/// got earlier.
		/// </summary>
		public static string DashboardLinkingAppendColumnName
		{
			get
			{
				// The key is a literal and is not derived from the property name. Renaming the
				// property leaves the lookup unchanged. A mistyped key still compiles, and the
				// mistake only shows in what SR.GetString returns at run time.
				return SR.GetString("DashboardLinkingAppendColumnName", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// The result goes straight back to the caller with no null check or fallback text. Callers
		/// get exactly what SR.GetString yields for this key and culture, including for a key it
		/// does not recognize.
		/// </summary>
		public static string DashboardDesignerUntitledDashboard
		{
			get
			{
				return SR.GetString("DashboardDesignerUntitledDashboard", CultureInfo.CurrentUICulture);
			}
		}

		public static string DashboardDesignerUntitledPackage
		{
			get
			{
				return SR.GetString("DashboardDesignerUntitledPackage", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataSourceToolBarAddFilters
		{
			get
			{
				return SR.GetString("DataSourceToolBarAddFilters", CultureInfo.CurrentUICulture);
			}
		}

		public static string DashboardImportHeader
		{
			get
			{
				return SR.GetString("DashboardImportHeader", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// The getter performs no validation of its own; it only returns the text for its key.
		/// </summary>
		public static string DatabaseNameShouldNotEmpty
		{
			get
			{
				return SR.GetString("DatabaseNameShouldNotEmpty", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionAddQueryParameters
		{
			get
			{
				return SR.GetString("DataConnectionAddQueryParameters", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// No placeholders are filled in here, since SR.GetString receives only the key and the
		/// culture. If the returned text needs arguments, the caller has to apply string.Format
		/// itself.
		/// </summary>
		public static string DataConnectionAlertBoxMessageInvalidConnectionString
		{
			get
			{
				return SR.GetString("DataConnectionAlertBoxMessageInvalidConnectionString", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionAlertBoxMessageIpEmpty
		{
			get
			{
				return SR.GetString("DataConnectionAlertBoxMessageIpEmpty", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionAlertBoxMessagePasswordEmpty
		{
			get
			{
				return SR.GetString("DataConnectionAlertBoxMessagePasswordEmpty", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionAlertBoxMessagePortEmpty
		{
			get
			{
				return SR.GetString("DataConnectionAlertBoxMessagePortEmpty", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionAlertBoxMessagePortNumberNotEmpty
		{
			get
			{
				return SR.GetString("DataConnectionAlertBoxMessagePortNumberNotEmpty", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionAlertBoxMessageServerNameNotEmpty
		{
			get
			{
				return SR.GetString("DataConnectionAlertBoxMessageServerNameNotEmpty", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionAlertBoxMessageEmpty
		{
			get
			{
				return SR.GetString("DataConnectionAlertBoxMessageEmpty", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionAlertBoxMessageUserNameEmpty
		{
			get
			{
				return SR.GetString("DataConnectionAlertBoxMessageUserNameEmpty", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionAlertBoxMessageUserNamePasswordEmpty
		{
			get
			{
				return SR.GetString("DataConnectionAlertBoxMessageUserNamePasswordEmpty", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionAlertBoxMessageOAuthEmpty
		{
			get
			{
				return SR.GetString("DataConnectionAlertBoxMessageOAuthEmpty", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// Each connection-type category and value has its own property and key literal. Adding a
		/// new entry therefore means adding a property here with its own key for SR.GetString to
		/// resolve.
		/// </summary>
		public static string DataConnectionDataSourceWizardConnectionTypeCategoryAzure
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeCategoryAzure", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardConnectionTypeCategoryFile
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeCategoryFile", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardConnectionTypeCategoryOther
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeCategoryOther", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardConnectionTypeValuesAzureTableStorageConnection
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeValuesAzureTableStorageConnection", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// This Hive key is separate from the ODBCHive key further down, so the two properties can
		/// return different text for the same culture.
		/// </summary>
		public static string DataConnectionDataSourceWizardConnectionTypeValuesHive
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeValuesHive", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardConnectionTypeValuesCsv
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeValuesCsv", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardConnectionTypeValuesTextFile
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeValuesTextFile", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardConnectionTypeValuesExcel
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeValuesExcel", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardConnectionTypeValuesJson
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeValuesJson", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardConnectionTypeValuesOdbcConnection
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeValuesOdbcConnection", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardConnectionTypeValuesSalesForce
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeValuesSalesForce", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardConnectionTypeValuesPostgreSql
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeValuesPostgreSql", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardConnectionTypeValuesSsas
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeValuesSsas", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardConnectionTypeValuesSpark
		{
			get
			{
				return SR.GetString("DataConnectionDatasourceWizardConnectionTypeValuesSpark", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardConnectionTypeValuesSql
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeValuesSql", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardConnectionTypeValuesOdbcAnsiSql
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeValuesOdbcAnsiSql", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// These OdbcAnsiSqlUserControl getters still pass CurrentUICulture; the change of culture
		/// argument starts only at OdbcAnsiSqlExtractModeAlertMessage.
		/// </summary>
		public static string OdbcAnsiSqlUserControlSqlError
		{
			get
			{
				return SR.GetString("OdbcAnsiSqlUserControlSqlError", CultureInfo.CurrentUICulture);
			}
		}

		public static string OdbcAnsiSqlUserControlErrorDriver
		{
			get
			{
				return SR.GetString("OdbcAnsiSqlUserControlErrorDriver", CultureInfo.CurrentUICulture);
			}
		}

		public static string OdbcAnsiSqlUserControlErrorConnectWithDriver
		{
			get
			{
				return SR.GetString("OdbcAnsiSqlUserControlErrorConnectWithDriver", CultureInfo.CurrentUICulture);
			}
		}

		public static string OdbcAnsiSqlUserControlErrorConnectionString
		{
			get
			{
				return SR.GetString("OdbcAnsiSqlUserControlErrorConnectionString", CultureInfo.CurrentUICulture);
			}
		}

		public static string OdbcAnsiSqlUserControlConnectWithDatasourceOrDriver
		{
			get
			{
				return SR.GetString("OdbcAnsiSqlUserControlConnectWithDatasourceOrDriver", CultureInfo.CurrentUICulture);
			}
		}

		public static string OdbcAnsiSqlUserControlAdditionalString
		{
			get
			{
				return SR.GetString("OdbcAnsiSqlUserControlAdditionalString", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// From this getter through OdbcAnsiSqlInvaliExpressionName, the culture argument is
		/// CultureInfo.CurrentCulture, the thread's formatting culture, rather than
		/// CurrentUICulture. Example: on a thread with CurrentUICulture fr-FR and CurrentCulture
		/// en-US, this getter hands en-US to SR.GetString, while
		/// OdbcAnsiSqlUserControlAdditionalString just above hands fr-FR. The two can therefore
		/// resolve against different cultures. When both settings are equal, the result is the same
		/// either way.
		/// </summary>
		public static string OdbcAnsiSqlExtractModeAlertMessage
		{
			get
			{
				// Changing this argument to CurrentUICulture would change which culture reaches
				// SR.GetString for this key on any thread where the two settings differ.
				return SR.GetString("OdbcAnsiSqlExtractModeAlertMessage", CultureInfo.CurrentCulture);
			}
		}

		public static string OdbcAnsiSqlQueryErrorMessage
		{
			get
			{
				return SR.GetString("OdbcAnsiSqlQueryErrorMessage", CultureInfo.CurrentCulture);
			}
		}

		public static string OdbcAnsiSqlErrorInformation
		{
			get
			{
				return SR.GetString("OdbcAnsiSqlErrorInformation", CultureInfo.CurrentCulture);
			}
		}

		public static string OdbcAnsiSqlSwitchToExtractMode
		{
			get
			{
				return SR.GetString("OdbcAnsiSqlSwitchToExtractMode", CultureInfo.CurrentCulture);
			}
		}

		public static string OdbcAnsiSqlChangeDataType
		{
			get
			{
				return SR.GetString("OdbcAnsiSqlChangeDataType", CultureInfo.CurrentCulture);
			}
		}

		public static string OdbcAnsiSqlInitialTopNFilter
		{
			get
			{
				// The culture object is fetched afresh on every access. Setting
				// CultureInfo.CurrentCulture after startup affects these OdbcAnsiSql strings on
				// their next read, but has no effect on the CurrentUICulture-based getters
				// elsewhere in the class.
				return SR.GetString("OdbcAnsiSqlInitialTopNFilter", CultureInfo.CurrentCulture);
			}
		}

		public static string OdbcAnsiSqlStandardDeviation
		{
			get
			{
				return SR.GetString("OdbcAnsiSqlStandardDeviation", CultureInfo.CurrentCulture);
			}
		}

		public static string OdbcAnsiSqlVariance
		{
			get
			{
				return SR.GetString("OdbcAnsiSqlVariance", CultureInfo.CurrentCulture);
			}
		}

		public static string OdbcAnsiSqlHierarchicalRankFilter
		{
			get
			{
				return SR.GetString("OdbcAnsiSqlHierarchicalRankFilter", CultureInfo.CurrentCulture);
			}
		}

		public static string OdbcAnsiSqlNormalRankFilter
		{
			get
			{
				return SR.GetString("OdbcAnsiSqlNormalRankFilter", CultureInfo.CurrentCulture);
			}
		}

		public static string OdbcAnsiSqlRelativeDateFilter
		{
			get
			{
				return SR.GetString("OdbcAnsiSqlRelativeDateFilter", CultureInfo.CurrentCulture);
			}
		}

		public static string OdbcAnsiSqlSwitchingToExtractMode
		{
			get
			{
				return SR.GetString("OdbcAnsiSqlSwitchingToExtractMode", CultureInfo.CurrentCulture);
			}
		}

		/// <summary>
		/// OdbcAnsiSqlSwitching and OdbcAnsiSqlSwitchingToExtractMode are separate keys. Each
		/// property returns only its own key's text, and neither builds on the other.
		/// </summary>
		public static string OdbcAnsiSqlSwitching
		{
			get
			{
				return SR.GetString("OdbcAnsiSqlSwitching", CultureInfo.CurrentCulture);
			}
		}

		public static string OdbcAnsiSqlLimitedFeatures
		{
			get
			{
				return SR.GetString("OdbcAnsiSqlLimitedFeatures", CultureInfo.CurrentCulture);
			}
		}

		public static string OdbcAnsiSqlInitialFilter
		{
			get
			{
				return SR.GetString("OdbcAnsiSqlInitialFilter", CultureInfo.CurrentCulture);
			}
		}

		public static string OdbcAnsiSqlUnsupportedExpression
		{
			get
			{
				return SR.GetString("OdbcAnsiSqlUnsupportedExpression", CultureInfo.CurrentCulture);
			}
		}

		public static string OdbcAnsiSqlValidExpression
		{
			get
			{
				return SR.GetString("OdbcAnsiSqlValidExpression", CultureInfo.CurrentCulture);
			}
		}

		public static string OdbcAnsiSqlDataSourceCopyOf
		{
			get
			{
				return SR.GetString("OdbcAnsiSqlDataSourceCopyOf", CultureInfo.CurrentCulture);
			}
		}

		public static string OdbcAnsiSqlInvaliExpressionName
		{
			get
			{
				return SR.GetString("OdbcAnsiSqlInvaliExpressionName", CultureInfo.CurrentCulture);
			}
		}

		/// <summary>
		/// From here on the getters go back to CultureInfo.CurrentUICulture, matching the
		/// properties before OdbcAnsiSqlExtractModeAlertMessage.
		/// </summary>
		public static string DataConnectionDataSourceWizardConnectionTypeValuesSqLite
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeValuesSqLite", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardConnectionTypeValuesTwitter
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeValuesTwitter", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardConnectionTypeValuesWebDataConnector
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeValuesWebDataConnector", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardHeaderText
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardHeaderText", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardHeaderTextConnectionType
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardHeaderTextConnectionType", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardHeaderTextDataSourceName
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardHeaderTextDataSourceName", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardHeaderTextEditConnection
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardHeaderTextEditConnection", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// Only text is returned here; no password value is read, passed or stored by this getter.
		/// </summary>
		public static string DataConnectionDataSourceWizardPasswordAlertBoxText
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardPasswordAlertBoxText", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionEditQueryParameters
		{
			get
			{
				return SR.GetString("DataConnectionEditQueryParameters", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionExpressionEditorHeaderTextCaption
		{
			get
			{
				return SR.GetString("DataConnectionExpressionEditorHeaderTextCaption", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionExpressionEditorHeaderTextExpression
		{
			get
			{
				return SR.GetString("DataConnectionExpressionEditorHeaderTextExpression", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionExpressionEditorHeaderTextFunctions
		{
			get
			{
				return SR.GetString("DataConnectionExpressionEditorHeaderTextFunctions", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionExpressionEditorLengthCaption
		{
			get
			{
				return SR.GetString("DataConnectionExpressionEditorLengthCaption", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionHeaderTextAccountKey
		{
			get
			{
				return SR.GetString("DataConnectionHeaderTextAccountKey", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionHeaderTextAccountName
		{
			get
			{
				return SR.GetString("DataConnectionHeaderTextAccountName", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionHeaderTextAuthenticationType
		{
			get
			{
				return SR.GetString("DataConnectionHeaderTextAuthenticationType", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionHeaderTextDashboard
		{
			get
			{
				return SR.GetString("DataConnectionHeaderTextDashboard", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionHeaderTextDashboardDesigner
		{
			get
			{
				return SR.GetString("DataConnectionHeaderTextDashboardDesigner", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionHeaderTextDatabase
		{
			get
			{
				return SR.GetString("DataConnectionHeaderTextDatabase", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionHeaderTextODBC
		{
			get
			{
				return SR.GetString("DataConnectionHeaderTextODBC", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// The ODBC variants SQL, MySQL, Oracle, Hive, MsAccess and Others are six independent
		/// keys. Nothing here maps a driver or connection to one of them, so the caller chooses
		/// which label to show.
		/// </summary>
		public static string DataConnectionDataSourceWizardConnectionTypeValuesODBCSQL
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeValuesODBCSQL", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardConnectionTypeValuesODBCMySQL
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeValuesODBCMySQL", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardConnectionTypeValuesODBCOracle
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeValuesODBCOracle", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardConnectionTypeValuesODBCHive
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeValuesODBCHive", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardConnectionTypeValuesODBCMsAccess
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeValuesODBCMsAccess", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionDataSourceWizardConnectionTypeValuesODBCOthers
		{
			get
			{
				return SR.GetString("DataConnectionDataSourceWizardConnectionTypeValuesODBCOthers", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionHeaderTextFilePath
		{
			get
			{
				return SR.GetString("DataConnectionHeaderTextFilePath", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionHeaderTextPassword
		{
			get
			{
				return SR.GetString("DataConnectionHeaderTextPassword", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// This property sits among the DataConnectionHeaderText getters but reads its own key. The
		/// order of properties in the class has no effect on any lookup.
		/// </summary>
		public static string RecentReportListFileDoesNotExistsAlertMessage
		{
			get
			{
				return SR.GetString("RecentReportListFileDoesNotExistsAlertMessage", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionHeaderTextPort
		{
			get
			{
				return SR.GetString("DataConnectionHeaderTextPort", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionHeaderTextServerName
		{
			get
			{
				return SR.GetString("DataConnectionHeaderTextServerName", CultureInfo.CurrentUICulture);
			}
		}

		public static string OracleWindowTextServiceName
		{
			get
			{
				return SR.GetString("OracleWindowTextServiceName", CultureInfo.CurrentUICulture);
			}
		}

		public static string OracleWindowTextPortNumber
		{
			get
			{
				return SR.GetString("OracleWindowTextPortNumber", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// This getter returns a single combined text for its key; it does not concatenate the
		/// ServiceName and PortNumber texts above.
		/// </summary>
		public static string OracleWindowServiceAndPortNumberOptional
		{
			get
			{
				return SR.GetString("OracleWindowServiceAndPortNumberOptional", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// The twelve month-name properties take their text from SR.GetString by key, not from the
		/// culture's DateTimeFormat.MonthNames. Their text therefore depends only on what
		/// SR.GetString returns for these keys, not on CultureInfo's built-in calendar data.
		/// </summary>
		public static string AgentSchedulerJanuaryText
		{
			get
			{
				// Each month is a separate property with no index-based accessor. A caller mapping
				// a month number such as 3 has to pick AgentSchedulerMarchText itself.
				return SR.GetString("AgentSchedulerJanuaryText", CultureInfo.CurrentUICulture);
			}
		}

		public static string AgentSchedulerFebruaryText
		{
			get
			{
				return SR.GetString("AgentSchedulerFebruaryText", CultureInfo.CurrentUICulture);
			}
		}

		public static string AgentSchedulerMarchText
		{
			get
			{
				return SR.GetString("AgentSchedulerMarchText", CultureInfo.CurrentUICulture);
			}
		}

		public static string AgentSchedulerAprilText
		{
			get
			{
				return SR.GetString("AgentSchedulerAprilText", CultureInfo.CurrentUICulture);
			}
		}

		public static string AgentSchedulerMayText
		{
			get
			{
				return SR.GetString("AgentSchedulerMayText", CultureInfo.CurrentUICulture);
			}
		}

		public static string AgentSchedulerJuneText
		{
			get
			{
				return SR.GetString("AgentSchedulerJuneText", CultureInfo.CurrentUICulture);
			}
		}

		public static string AgentSchedulerJulyText
		{
			get
			{
				return SR.GetString("AgentSchedulerJulyText", CultureInfo.CurrentUICulture);
			}
		}

		public static string AgentSchedulerAugustText
		{
			get
			{
				return SR.GetString("AgentSchedulerAugustText", CultureInfo.CurrentUICulture);
			}
		}

		public static string AgentSchedulerSeptemberText
		{
			get
			{
				return SR.GetString("AgentSchedulerSeptemberText", CultureInfo.CurrentUICulture);
			}
		}

		public static string AgentSchedulerOctoberText
		{
			get
			{
				return SR.GetString("AgentSchedulerOctoberText", CultureInfo.CurrentUICulture);
			}
		}

		public static string AgentSchedulerNovemberText
		{
			get
			{
				return SR.GetString("AgentSchedulerNovemberText", CultureInfo.CurrentUICulture);
			}
		}

		public static string AgentSchedulerDecemberText
		{
			get
			{
				return SR.GetString("AgentSchedulerDecemberText", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// First, Second, Third, Fourth and Last are five separate keys. No getter derives an
		/// ordinal from a number, so the caller has to map a value such as 4 to
		/// AgentSchedulerFourthText.
		/// </summary>
		public static string AgentSchedulerFirstText
		{
			get
			{
				return SR.GetString("AgentSchedulerFirstText", CultureInfo.CurrentUICulture);
			}
		}

		public static string AgentSchedulerSecondText
		{
			get
			{
				return SR.GetString("AgentSchedulerSecondText", CultureInfo.CurrentUICulture);
			}
		}

		public static string AgentSchedulerThirdText
		{
			get
			{
				return SR.GetString("AgentSchedulerThirdText", CultureInfo.CurrentUICulture);
			}
		}

		public static string AgentSchedulerFourthText
		{
			get
			{
				return SR.GetString("AgentSchedulerFourthText", CultureInfo.CurrentUICulture);
			}
		}

		public static string AgentSchedulerLastText
		{
			get
			{
				return SR.GetString("AgentSchedulerLastText", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// AllDays, Weekday and WeekendDay are three separate strings. No getter here decides which
		/// days of the week belong to any of them.
		/// </summary>
		public static string AgentSchedulerAllDaysText
		{
			get
			{
				return SR.GetString("AgentSchedulerAllDaysText", CultureInfo.CurrentUICulture);
			}
		}

		public static string AgentSchedulerWeekdayText
		{
			get
			{
				return SR.GetString("AgentSchedulerWeekdayText", CultureInfo.CurrentUICulture);
			}
		}

		public static string AgentSchedulerWeekendDayText
		{
			get
			{
				return SR.GetString("AgentSchedulerWeekendDayText", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// Only the message text is returned; no exception or error detail is attached. Any details
		/// have to be combined with this text by the caller.
		/// </summary>
		public static string PreviewSettingsErrorMessageWhileSaving
		{
			get
			{
				return SR.GetString("PreviewSettingsErrorMessageWhileSaving", CultureInfo.CurrentUICulture);
			}
		}

		public static string PreviewSettingsValidServiceAlertMessage
		{
			get
			{
				return SR.GetString("PreviewSettingsValidServiceAlertMessage", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionHeaderTextSource
		{
			get
			{
				return SR.GetString("DataConnectionHeaderTextSource", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionHeaderTextType
		{
			get
			{
				return SR.GetString("DataConnectionHeaderTextType", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionHeaderTextUserName
		{
			get
			{
				return SR.GetString("DataConnectionHeaderTextUserName", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// The left and right table captions use distinct keys, so SR.GetString can return
		/// different text for each under the same culture.
		/// </summary>
		public static string DataConnectionJoinEditorHeaderTextLeftTable
		{
			get
			{
				return SR.GetString("DataConnectionJoinEditorHeaderTextLeftTable", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataConnectionJoinEditorHeaderTextRightTable
		{
			get
			{
				return SR.GetString("DataConnectionJoinEditorHeaderTextRightTable", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataDesignAlertBoxMessageAliasNameEmpty
		{
			get
			{
				return SR.GetString("DataDesignAlertBoxMessageAliasNameEmpty", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// Add, delete, edit and open-editor captions each read their own key, so none of these
		/// getters shares or reuses another's result.
		/// </summary>
		public static string DataDesignHeaderTextAddExpressionWPopup
		{
			get
			{
				return SR.GetString("DataDesignHeaderTextAddExpressionWPopup", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataDesignHeaderTextDeleteExpression
		{
			get
			{
				return SR.GetString("DataDesignHeaderTextDeleteExpression", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataDesignHeaderTextEditExpression
		{
			get
			{
				return SR.GetString("DataDesignHeaderTextEditExpression", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataDesignHeaderTextOpenExpressionEditor
		{
			get
			{
				return SR.GetString("DataDesignHeaderTextOpenExpressionEditor", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataDesignHeaderTextOpenJoinEditor
		{
			get
			{
				return SR.GetString("DataDesignHeaderTextOpenJoinEditor", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataDesignHeaderTextPreview
		{
			get
			{
				return SR.GetString("DataDesignHeaderTextPreview", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataDesignViewEditDatabase
		{
			get
			{
				return SR.GetString("DataDesignViewEditDatabase", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataDesignViewEditJsonSchema
		{
			get
			{
				return SR.GetString("DataDesignViewEditJsonSchema", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataDesignViewTableViewWiseSearch
		{
			get
			{
				return SR.GetString("DataDesignViewTableViewWiseSearch", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataDesignViewTableWiseSearch
		{
			get
			{
				return SR.GetString("DataDesignViewTableWiseSearch", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataDesignViewToolTipEditDatabase
		{
			get
			{
				return SR.GetString("DataDesignViewToolTipEditDatabase", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataDesignViewToolTipEditJsonSchema
		{
			get
			{
				return SR.GetString("DataDesignViewToolTipEditJsonSchema", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// These waiting-text getters return fixed text for their key. Nothing here tracks progress
		/// or appends counts or names.
		/// </summary>
		public static string JsonSchemaDesignerFetchingJsonSchemaWaitingText
		{
			get
			{
				return SR.GetString("JsonSchemaDesignerFetchingJsonSchemaWaitingText", CultureInfo.CurrentUICulture);
			}
		}

		public static string JsonSchemaDesignerCreatingTablesWaitingHeaderText
		{
			get
			{
				return SR.GetString("JsonSchemaDesignerCreatingTablesWaitingHeaderText", CultureInfo.CurrentUICulture);
			}
		}

		public static string JsonSchemaDesignerCreatingTablesWaitingText
		{
			get
			{
				return SR.GetString("JsonSchemaDesignerCreatingTablesWaitingText", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataDesignViewModelCreatingDatabase
		{
			get
			{
				return SR.GetString("DataDesignViewModelCreatingDatabase", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataDesignViewModelDataDesignViewModelCsvCreatingCreatingCsv
		{
			get
			{
				return SR.GetString("DataDesignViewModelDataDesignViewModelCsvCreatingCreatingCsv", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataDesignViewModelDataDesignViewModelSparkTableMovingCreatingTablesInSpark
		{
			get
			{
				return SR.GetString("DataDesignViewModelDataDesignViewModelSparkTableMovingCreatingTablesInSpark", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataDesignViewModelDataDesignViewModelSparkTableUploading
		{
			get
			{
				return SR.GetString("DataDesignViewModelDataDesignViewModelSparkTableUploading", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// Status texts such as this one are read at the moment of access. A caller that reads one
		/// before changing the thread's UI culture keeps the earlier culture's result.
		/// </summary>
		public static string DataDesignViewModelExtractingData
		{
			get
			{
				return SR.GetString("DataDesignViewModelExtractingData", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataDesignViewModelUpdateDataGridDataLoading
		{
			get
			{
				return SR.GetString("DataDesignViewModelUpdateDataGridDataLoading", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataPreviewConnectingForPreview
		{
			get
			{
				return SR.GetString("DataPreviewConnectingForPreview", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// DataPreviewFirst and DataPreviewLoadMore carry no row counts. If a number belongs with
		/// the text, the caller has to add it.
		/// </summary>
		public static string DataPreviewFirst
		{
			get
			{
				return SR.GetString("DataPreviewFirst", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataPreviewLoadMore
		{
			get
			{
				return SR.GetString("DataPreviewLoadMore", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataPreviewNoRecordsFound
		{
			get
			{
				return SR.GetString("DataPreviewNoRecordsFound", CultureInfo.CurrentUICulture);
			}
		}

		public static string DataPreviewPleaseSelectSameTypeOfDataFromBothTable
		{
			get
			{
				return SR.GetString("DataPreviewPleaseSelectSameTypeOfDataFromBothTable", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// The last getter uses the same per-call lookup with CurrentUICulture. The class has no
		/// static constructor or cache, so a first access runs no setup of its own before calling
		/// SR.GetString.
		/// </summary>
		public static string DataPreviewRelatedTables
		{
			get
			{
				return SR.GetString("DataPreviewRelatedTables", CultureInfo.CurrentUICulture);
			}
		}
	}
}
