using System;
namespace DashboardApplication.Localization
{
  using System;
  using System.IO;
  using System.Collections.Generic;
  using System.Resources;
  using System.Globalization;
  using System.Security.Permissions;
  using System.Windows;
 
  
  public static partial class ResourceWrapper
  {
    // Properties
    /// <summary>
    /// Looks up a localized string similar to Client Secret:.
    /// </summary>
    public static string ClientSecret
    {
      get
      {
        // Each read performs a fresh lookup with the culture in effect at that moment, so changing
        // CultureInfo.CurrentUICulture at runtime changes the text returned on the next read
        // without any reset here.
        return SR.GetString("ClientSecret", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Redirect URL:.
    /// </summary>
    public static string RedirectURL
    {
      get
      {
        // The key passed to SR.GetString must match the resource entry name exactly; renaming the
        // property is harmless, but changing the key string breaks the lookup.
        return SR.GetString("RedirectURL", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Get Data.
    /// </summary>
    public static string GetData
    {
      get
      {
        return SR.GetString("GetData", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Add new App.
    /// </summary>
    public static string NewApp
    {
      get
      {
        return SR.GetString("NewApp", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Select from existing Apps.
    /// </summary>
    public static string ExistingApp
    {
      get
      {
        return SR.GetString("ExistingApp", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Select Token.
    /// </summary>
    public static string SelectToken
    {
      get
      {
        return SR.GetString("SelectToken", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Token Name:.
    /// </summary>
    public static string TokenName
    {
      get
      {
        return SR.GetString("TokenName", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Token:.
    /// </summary>
    public static string Token
    {
      get
      {
        return SR.GetString("Token", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to &lt;Space&gt;Can't find the page you're looking for? Documentation can help!.
    /// </summary>
    public static string Documentation
    {
      get
      {
        // The stored text begins with a literal space marker, so callers that place it after other
        // text depend on the resource for the gap rather than adding one themselves.
        return SR.GetString("Documentation", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Please wait while validating the URL....
    /// </summary>
    public static string WaitingIndicatorSubtitleValidateURL
    {
      get
      {
        return SR.GetString("WaitingIndicatorSubtitleValidateURL", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Validating URL.
    /// </summary>
    public static string WaitingIndicatorSubtitleValidateUrlHeader
    {
      get
      {
        return SR.GetString("WaitingIndicatorSubtitleValidateUrlHeader", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to User authentication failed. User Info Not Found..
    /// </summary>
    public static string AdfsLogonErrorUserNotFoundHeader
    {
      get
      {
        return SR.GetString("AdfsLogonErrorUserNotFoundHeader", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to To open this dashboard, the data source must be accessible from the Dashboard Server..
    /// </summary>
    public static string NotAccessibleMessageForOndemandConnectionString
    {
      get
      {
        // This key keeps its own spelling of "Ondemand"; the resource entry has to use the same
        // casing for the lookup to match.
        return SR.GetString("NotAccessibleMessageForOndemandConnectionString", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Change Connection Type.
    /// </summary>
    public static string ChangeConnectionChange
    {
      get
      {
        return SR.GetString("ChangeConnectionChange", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to To resolve this error please log in using your active credentials. Your user information could not be found in Azure AD..
    /// </summary>
    public static string AdfsLogonErrorUserNotFoundDescription
    {
      get
      {
        return SR.GetString("AdfsLogonErrorUserNotFoundDescription", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to This calculated field expression &apos;{0}&apos; already exists in the selected axis filed element..
    /// </summary>
    public static string CalculatedFieldExpressionAlreadyExists
    {
      get
      {
        // The text carries a {0} placeholder, so callers pass it through string.Format with the
        // expression as the argument; using it raw shows the braces to the user.
        return SR.GetString("CalculatedFieldExpressionAlreadyExists", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Initial login failed. Exception message is {0}.
    /// </summary>
    public static string InitialLoginFailMessage
    {
      get
      {
        // The {0} placeholder receives the exception message, so the result is meant for
        // string.Format before display.
        return SR.GetString("InitialLoginFailMessage", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to The following characters cannot be used in a calculated field: &apos;{0}&apos; Please enter a name without using these characters..
    /// </summary>
    public static string SsasAxisElementBoxValuesAlertMessage
    {
      get
      {
        // The {0} placeholder is filled with the list of disallowed characters through
        // string.Format.
        return SR.GetString("SsasAxisElementBoxValuesAlertMessage", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to The columns axis allows only one attribute..
    /// </summary>
    public static string SsasAxisElementBoxColumnsAlertMessage
    {
      get
      {
        // Two keys hold the same English text: this plural "Columns" key and the singular "Column"
        // key below. They are separate resource entries, so a translation made for one does not
        // carry over to the other.
        return SR.GetString("SsasAxisElementBoxColumnsAlertMessage", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to The columns axis allows only one attribute..
    /// </summary>
    public static string SsasAxisElementBoxColumnAlertMessage
    {
      get
      {
        // From here on several getters pass CultureInfo.CurrentCulture instead of
        // CurrentUICulture. CurrentCulture is the formatting culture and can differ from the UI
        // language, so when the two are set apart these texts can come back in a different
        // language from their neighbours.
        return SR.GetString("SsasAxisElementBoxColumnAlertMessage", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to The rows axis allows only one attribute..
    /// </summary>
    public static string SsasAxisElementBoxRowAlertMessage
    {
      get
      {
        // Singular "Row" key. The plural "Rows" key below has the same English text but is a
        // separate resource entry.
        return SR.GetString("SsasAxisElementBoxRowAlertMessage", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to The rows axis allows only one attribute..
    /// </summary>
    public static string SsasAxisElementBoxRowsAlertMessage
    {
      get
      {
        return SR.GetString("SsasAxisElementBoxRowsAlertMessage", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to The total values axis allows only one value..
    /// </summary>
    public static string SsasAxisElementBoxActualValueAlertMessage
    {
      get
      {
        return SR.GetString("SsasAxisElementBoxActualValueAlertMessage", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to The comparison values axis allows only one value..
    /// </summary>
    public static string SsasAxisElementBoxTargetValueAlertMessage
    {
      get
      {
        return SR.GetString("SsasAxisElementBoxTargetValueAlertMessage", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to The trend indicator values axis allows only one value..
    /// </summary>
    public static string SsasAxisElementBoxLineValuesAlertMessage
    {
      get
      {
        return SR.GetString("SsasAxisElementBoxLineValuesAlertMessage", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to The value axis allows only one value..
    /// </summary>
    public static string SsasAxisElementBoxValueAlertMessage
    {
      get
      {
        return SR.GetString("SsasAxisElementBoxValueAlertMessage", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to No internet connection..
    /// </summary>
    public static string CheckInternetConnection
    {
      get
      {
        // Resolved with CurrentCulture, while the two related waiting texts above and the other
        // connectivity strings share that choice; keep the three consistent so one dialog does not
        // mix languages.
        return SR.GetString("CheckInternetConnection", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Checking internet connectivity.
    /// </summary>
    public static string CheckInternetConnectionWaitingHeader
    {
      get
      {
        return SR.GetString("CheckInternetConnectionWaitingHeader", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Please wait while checking internet connectivity....
    /// </summary>
    public static string CheckInternetConnectionWaitingText
    {
      get
      {
        return SR.GetString("CheckInternetConnectionWaitingText", CultureInfo.CurrentCulture);
      }
    }

    /// <summary>
    /// Looks up a localized string similar to Custom Widget.
    /// </summary>
    public static string CustomShape
    {
      get {
        // Back to CurrentUICulture, which follows the user's chosen display language.
        return SR.GetString("CustomShape", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Custom Relative Range.
    /// </summary>
    public static string CustomRelativeRange
    {
      get {
        return SR.GetString("CustomRelativeRange", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Refer {0} for configuring .
    /// </summary>
    public static string ExternalProviderLoginMsAdfs
    {
      get
      {
        // The {0} placeholder takes the reference to be shown, so callers format it before
        // display.
        return SR.GetString("ExternalProviderLoginMsAdfs", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to This error occurs when your system connects to Dashboard Designer using a newer version of the Dashboard Server. To resolve this issue, please update your Dashboard Designer to {0} and log in again..
    /// </summary>
    public static string LogOnErrorVersionErrorLogInAgain
    {
      get
      {
        // The {0} placeholder is filled with the required designer version through string.Format.
        return SR.GetString("LogOnErrorVersionErrorLogInAgain", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Use Authentication.
    /// </summary>
    public static string SparkUseAuthenticationCheckbox
    {
      get
      {
        return SR.GetString("SparkUseAuthenticationCheckbox", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Library.
    /// </summary>
    public static string DashboardDesignerHeaderMenuItemWidget
    {
      get {
        return SR.GetString("DashboardDesignerHeaderMenuItemWidget", CultureInfo.CurrentUICulture);
      }
    }

    /// <summary>
    /// Looks up a localized string similar to Import Custom Widget.
    /// </summary>
    public static string DashboardDesignerHeaderMenuItemImportCustomWidget
    {
      get {
        return SR.GetString("DashboardDesignerHeaderMenuItemImportCustomWidget", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Delete Custom Widget.
    /// </summary>
    public static string DashboardDesignerHeaderMenuItemDeleteCustomWidget
    {
      get {
        return SR.GetString("DashboardDesignerHeaderMenuItemDeleteCustomWidget", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to [&lt;Month Number&gt;][&lt;Date&gt;][&lt;[&lt;Hour&gt;]:[&lt;Minute&gt;]:[&lt;Second&gt;]&gt;].
    /// </summary>
    public static string CustomFormatOptionDisplayTextTwoDigit
    {
      get
      {
        // The English texts of the two-digit and four-digit options are identical, so the key
        // alone tells the options apart; lists that deduplicate by display text would merge them.
        return SR.GetString("CustomFormatOptionDisplayTextTwoDigit", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to [&lt;Month Number&gt;][&lt;Date&gt;][&lt;[&lt;Hour&gt;]:[&lt;Minute&gt;]:[&lt;Second&gt;]&gt;].
    /// </summary>
    public static string CustomFormatOptionDisplayTextFourDigit
    {
      get
      {
        // Same display text as the two-digit option above; only the key differs.
        return SR.GetString("CustomFormatOptionDisplayTextFourDigit", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to [&lt;Quarter Fullname&gt; &lt;Year&gt;][&lt;[&lt;Hour&gt;]:[&lt;Minute&gt;]:[&lt;Second&gt;]&gt;].
    /// </summary>
    public static string CustomFormatOptionDisplayTextQuarterFullname
    {
      get
      {
        return SR.GetString("CustomFormatOptionDisplayTextQuarterFullname", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to [&lt;Quarter&gt; &lt;Year&gt;][&lt;[&lt;Hour&gt;]:[&lt;Minute&gt;]:[&lt;Second&gt;]&gt;].
    /// </summary>
    public static string CustomFormatOptionDisplayTextQuarterAbbreviation
    {
      get
      {
        return SR.GetString("CustomFormatOptionDisplayTextQuarterAbbreviation", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to [&lt;Quarter Number&gt;/&lt;Year&gt;][&lt;[&lt;Hour&gt;]:[&lt;Minute&gt;]:[&lt;Second&gt;]&gt;].
    /// </summary>
    public static string CustomFormatOptionDisplayTextQuarterNumerics
    {
      get
      {
        return SR.GetString("CustomFormatOptionDisplayTextQuarterNumerics", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to [&lt;Month Fullname&gt;][&lt;Date&gt;][&lt;[&lt;Hour&gt;]:[&lt;Minute&gt;]:[&lt;Second&gt;]&gt;].
    /// </summary>
    public static string CustomFormatOptionDisplayTextMonthFullname
    {
      get
      {
        return SR.GetString("CustomFormatOptionDisplayTextMonthFullname", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to [&lt;Month Abbreviation&gt;][&lt;Date&gt;][&lt;[&lt;Hour&gt;]:[&lt;Minute&gt;]:[&lt;Second&gt;]&gt;].
    /// </summary>
    public static string CustomFormatOptionDisplayTextMonthAbbreviation
    {
      get
      {
        return SR.GetString("CustomFormatOptionDisplayTextMonthAbbreviation", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Filter Widget.
    /// </summary>
    public static string FilterAreaHeaderFilterWidget
    {
      get
      {
        return SR.GetString("FilterAreaHeaderFilterWidget", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Behavior.
    /// </summary>
    public static string FilterAreaHeaderBehaviour
    {
      get
      {
        return SR.GetString("FilterAreaHeaderBehaviour", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Multi Data Sources (Max. has {0} data sources).
    /// </summary>
    public static string FilterAreaMultiDataSourceSelected
    {
      get
      {
        // The {0} placeholder takes the maximum number of data sources, formatted by the caller.
        return SR.GetString("FilterAreaMultiDataSourceSelected", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Single Data Source.
    /// </summary>
    public static string FilterAreaSingleDataSourceSelected
    {
      get
      {
        return SR.GetString("FilterAreaSingleDataSourceSelected", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Label.
    /// </summary>
    public static string FilterAreaHeaderTextLabel
    {
      get
      {
        return SR.GetString("FilterAreaHeaderTextLabel", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Control Type.
    /// </summary>
    public static string FilterAreaControlType
    {
      get
      {
        return SR.GetString("FilterAreaControlType", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Configure Filter(s).
    /// </summary>
    public static string FilterPanelConfigureFilterArea
    {
      get
      {
        return SR.GetString("FilterPanelConfigureFilterArea", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Combo Box.
    /// </summary>
    public static string FilterPanelTypeComboBox
    {
      get
      {
        return SR.GetString("FilterPanelTypeComboBox", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Check Box.
    /// </summary>
    public static string FilterPanelTypeCheckBox
    {
      get
      {
        return SR.GetString("FilterPanelTypeCheckBox", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Date Picker.
    /// </summary>
    public static string FilterPanelTypeDatePicker
    {
      get
      {
        return SR.GetString("FilterPanelTypeDatePicker", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Range Slider.
    /// </summary>
    public static string FilterPanelTypeRangeSlider
    {
      get
      {
        return SR.GetString("FilterPanelTypeRangeSlider", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to List.
    /// </summary>
    public static string FilterPanelTypeListBox
    {
      get
      {
        return SR.GetString("FilterPanelTypeListBox", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to The data source that this filter item is configured for will be removed from the Dashboard. Are you sure you want to continue?.
    /// </summary>
    public static string FilterPanelAlertRemovingDatasource
    {
      get
      {
        return SR.GetString("FilterPanelAlertRemovingDatasource", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Visible Items.
    /// </summary>
    public static string FilterPanelListBoxVisibleItem
    {
      get
      {
        return SR.GetString("FilterPanelListBoxVisibleItem", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to [&lt;Month Firstname&gt;][&lt;Date&gt;][&lt;[&lt;Hour&gt;]:[&lt;Minute&gt;]:[&lt;Second&gt;]&gt;].
    /// </summary>
    public static string CustomFormatOptionDisplayTextMonthFirstname
    {
      get
      {
        // Several month and hour format keys below share one English text, for example
        // MonthNumerics and MonthNumericswithzero. Any distinction between them exists only in the
        // key and in translations.
        return SR.GetString("CustomFormatOptionDisplayTextMonthFirstname", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to [&lt;Month Number&gt;][&lt;Date&gt;][&lt;[&lt;Hour&gt;]:[&lt;Minute&gt;]:[&lt;Second&gt;]&gt;].
    /// </summary>
    public static string CustomFormatOptionDisplayTextMonthNumerics
    {
      get
      {
        return SR.GetString("CustomFormatOptionDisplayTextMonthNumerics", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to [&lt;Month Number&gt;][&lt;Date&gt;][&lt;[&lt;Hour&gt;]:[&lt;Minute&gt;]:[&lt;Second&gt;]&gt;].
    /// </summary>
    public static string CustomFormatOptionDisplayTextMonthNumericswithzero
    {
      get
      {
        // Key spelling "Numericswithzero" uses a lower-case "w"; resource lookups on this key
        // depend on that exact casing.
        return SR.GetString("CustomFormatOptionDisplayTextMonthNumericswithzero", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to [&lt;Date&gt;][&lt;Hour&gt;]:[&lt;Minute&gt;]:[&lt;Second&gt;]&gt;](12 Hour).
    /// </summary>
    public static string CustomFormatOptionDisplayText12Hour
    {
      get
      {
        return SR.GetString("CustomFormatOptionDisplayText12Hour", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to [&lt;Date&gt;][&lt;Hour&gt;]:[&lt;Minute&gt;]:[&lt;Second&gt;]&gt;].
    /// </summary>
    public static string CustomFormatOptionDisplayTextHourNumerics
    {
      get
      {
        return SR.GetString("CustomFormatOptionDisplayTextHourNumerics", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to [&lt;Date&gt;][&lt;Hour&gt;]:[&lt;Minute&gt;]:[&lt;Second&gt;]&gt;].
    /// </summary>
    public static string CustomFormatOptionDisplayTextHourNumericswithZero
    {
      get
      {
        // Same English text as HourNumerics above; the two entries are distinguished only by key.
        return SR.GetString("CustomFormatOptionDisplayTextHourNumericswithZero", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to [&lt;Date&gt;][&lt;[&lt;Hour&gt;]:[&lt;Minute&gt;]:[&lt;Second&gt;]&gt;][AM/PM].
    /// </summary>
    public static string CustomFormatOptionDisplayTextNumerics
    {
      get
      {
        return SR.GetString("CustomFormatOptionDisplayTextNumerics", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to [&lt;Date&gt;][&lt;[&lt;Hour&gt;]:[&lt;Minute&gt;]:[&lt;Second&gt;]&gt;][AM/PM].
    /// </summary>
    public static string CustomFormatOptionDisplayTextNumericswithZero
    {
      get
      {
        // Same English text as CustomFormatOptionDisplayTextNumerics; separate resource entries.
        return SR.GetString("CustomFormatOptionDisplayTextNumericswithZero", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to [&lt;Day Fullname&gt;][&lt;Date&gt;][&lt;[&lt;Hour&gt;]:[&lt;Minute&gt;]:[&lt;Second&gt;]&gt;].
    /// </summary>
    public static string CustomFormatOptionDisplayTextDayofWeekFullname
    {
      get
      {
        return SR.GetString("CustomFormatOptionDisplayTextDayofWeekFullname", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to [&lt;Day Abbreviation&gt;][&lt;Date&gt;][&lt;[&lt;Hour&gt;]:[&lt;Minute&gt;]:[&lt;Second&gt;]&gt;].
    /// </summary>
    public static string CustomFormatOptionDisplayTextDayofWeekAbbreviation
    {
      get
      {
        return SR.GetString("CustomFormatOptionDisplayTextDayofWeekAbbreviation", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to [&lt;Day First Letter&gt;][&lt;Date&gt;][&lt;[&lt;Hour&gt;]:[&lt;Minute&gt;]:[&lt;Second&gt;]&gt;].
    /// </summary>
    public static string CustomFormatOptionDisplayTextDayofWeekFirstletter
    {
      get
      {
        return SR.GetString("CustomFormatOptionDisplayTextDayofWeekFirstletter", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to [&lt;Day Number&gt;][&lt;Date&gt;][&lt;[&lt;Hour&gt;]:[&lt;Minute&gt;]:[&lt;Second&gt;]&gt;].
    /// </summary>
    public static string CustomFormatOptionDisplayTextDayofWeekNumeric
    {
      get
      {
        return SR.GetString("CustomFormatOptionDisplayTextDayofWeekNumeric", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Please provide the input in valid Custom Date Format..
    /// </summary>
    public static string ValidatedTextForCustomdateformatToProvideInput
    {
      get
      {
        // Two validation keys hold nearly the same sentence, differing only by a trailing period,
        // so each must be translated on its own.
        return SR.GetString("ValidatedTextForCustomdateformatToProvideInput", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Please provide the input in valid Custom Date Format.
    /// </summary>
    public static string ValidatedTextForCustomDateFormatForInvalidFormat
    {
      get
      {
        return SR.GetString("ValidatedTextForCustomDateFormatForInvalidFormat", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Custom Date format is empty..
    /// </summary>
    public static string ValidatedTextForCustomDateFormatForEmpty
    {
      get
      {
        return SR.GetString("ValidatedTextForCustomDateFormatForEmpty", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Second.
    /// </summary>
    public static string RelationalSplitButtonHeaderTextSecond
    {
      get
      {
        return SR.GetString("RelationalSplitButtonHeaderTextSecond", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Minute.
    /// </summary>
    public static string RelationalSplitButtonHeaderTextMinute
    {
      get
      {
        return SR.GetString("RelationalSplitButtonHeaderTextMinute", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Include Null.
    /// </summary>
    public static string UserControlCheckBoxContentIncludeNull
    {
      get
      {
        return SR.GetString("UserControlCheckBoxContentIncludeNull", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to NULL.
    /// </summary>
    public static string NullValueFormatTextnull
    {
      get
      {
        // The NULL marker follows the UI culture, unlike the neighbouring "Include Null" checkbox
        // label, which follows CurrentCulture.
        return SR.GetString("NullValueFormatTextnull", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Manage Custom Widgets.
    /// </summary>
    public static string ManageCustomWidgetTextHeader
    {
      get
      {
        return SR.GetString("ManageCustomWidgetTextHeader", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Component Type.
    /// </summary>
    public static string ManageCustomWidgetTextHeaderComponentType
    {
      get
      {
        return SR.GetString("ManageCustomWidgetTextHeaderComponentType", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Actions.
    /// </summary>
    public static string ManageCustomWidgetTextHeaderActions
    {
      get
      {
        return SR.GetString("ManageCustomWidgetTextHeaderActions", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to If you delete this custom widget, all the dashboards referring to this widget will be corrupted and cannot be viewed. Are you sure that you want to delete this custom widget.
    /// </summary>
    public static string ManageCustomWidgetsDeleteAlertMessage
    {
      get
      {
        return SR.GetString("ManageCustomWidgetsDeleteAlertMessage", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Custom widget is updated successfully.
    /// </summary>
    public static string CustomWidgetUpdatedTextWhileAdding
    {
      get
      {
        return SR.GetString("CustomWidgetUpdatedTextWhileAdding", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Select Custom Widget.
    /// </summary>
    public static string OpenFileDialogCustomWidget
    {
      get
      {
        return SR.GetString("OpenFileDialogCustomWidget", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to By clicking this button, you will import the selected link into the dashboard and then you will be able to edit it..
    /// </summary>
    public static string DashboardLinkTabContent
    {
      get
      {
        return SR.GetString("DashboardLinkTabContent", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Internal Link.
    /// </summary>
    public static string DashboardLinkInternal
    {
      get
      {
        return SR.GetString("DashboardLinkInternal", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Invalid Widget selected.
    /// </summary>
    public static string CustomWidgetInvalidMessage
    {
      get
      {
        return SR.GetString("CustomWidgetInvalidMessage", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to The selected widget is invalid. Please select a valid widget to proceed.
    /// </summary>
    public static string CustomWidgetInvalidFileDetail
    {
      get
      {
        return SR.GetString("CustomWidgetInvalidFileDetail", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Custom Widget does not contains mandatory properties.
    /// </summary>
    public static string CustomWidgetPropertyMissingException
    {
      get
      {
        return SR.GetString("CustomWidgetPropertyMissingException", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Guid.
    /// </summary>
    public static string CustomWidgetGuid
    {
      get
      {
        return SR.GetString("CustomWidgetGuid", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Widget Information.
    /// </summary>
    public static string ControlDesignerWidgetInformation
    {
      get
      {
        return SR.GetString("ControlDesignerWidgetInformation", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Fit to Screen.
    /// </summary>
    public static string ControlDesignerFitToScreen
    {
      get
      {
        return SR.GetString("ControlDesignerFitToScreen", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Actual Size.
    /// </summary>
    public static string ControlDesignerActualSize
    {
      get
      {
        return SR.GetString("ControlDesignerActualSize", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Dynamic Parameter.
    /// </summary>
    public static string DashboardDesignerHeaderMenuItemDynamicParameter
    {
      get
      {
        return SR.GetString("DashboardDesignerHeaderMenuItemDynamicParameter", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Left Outer Join.
    /// </summary>
    public static string JoinRelationshipLeftOuterJoin
    {
      get
      {
        return SR.GetString("JoinRelationshipLeftOuterJoin", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Agg.
    /// </summary>
    public static string RelationalSplitButtonHeaderTextAggregation
    {
      get
      {
        // The short "Agg" label is kept short on purpose for a split button header; translations
        // that are much longer may not fit the header.
        return SR.GetString("RelationalSplitButtonHeaderTextAggregation", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Inner Join.
    /// </summary>
    public static string JoinRelationshipInnerJoin
    {
      get
      {
        return SR.GetString("JoinRelationshipInnerJoin", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Default.
    /// </summary>
    public static string RelationalSplitButtonHeaderTextDefault
    {
      get
      {
        return SR.GetString("RelationalSplitButtonHeaderTextDefault", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to =.
    /// </summary>
    public static string JoinConditionEqual
    {
      get
      {
        // Join operator symbols are still read through the resource table, so a culture can supply
        // its own symbol for each operator.
        return SR.GetString("JoinConditionEqual", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to !=.
    /// </summary>
    public static string JoinConditionNotEqual
    {
      get
      {
        return SR.GetString("JoinConditionNotEqual", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to &gt;=.
    /// </summary>
    public static string JoinConditionGreaterThanOrEqual
    {
      get
      {
        return SR.GetString("JoinConditionGreaterThanOrEqual", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to &lt;=.
    /// </summary>
    public static string JoinConditionLessThanOrEqual
    {
      get
      {
        return SR.GetString("JoinConditionLessThanOrEqual", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    ///   Looks up a localized string similar to Add Value.
    /// </summary>
    public static string AddValueText
    {
      get
      {
        return SR.GetString("AddValueText", CultureInfo.CurrentCulture);
      }
    }

    /// <summary>
    /// Looks up a localized string similar to None.
    /// </summary>
    public static string RelationalSplitButtonHeaderTextNone
    {
      get
      {
        return SR.GetString("RelationalSplitButtonHeaderTextNone", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Relative.
    /// </summary>
    public static string RelationalSplitButtonHeaderTextRelative
    {
      get
      {
        return SR.GetString("RelationalSplitButtonHeaderTextRelative", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Extract Mode.
    /// </summary>
    public static string ExtractMode
    {
      get
      {
        return SR.GetString("ExtractMode", CultureInfo.CurrentUICulture);
      }
    }

    /// <summary>
    /// Looks up a localized string similar to Enable Tracing.
    /// </summary>
    public static string EnableTracing
    {
      get
      {
        // EnableTracing uses CurrentCulture while the surrounding mode labels use
        // CurrentUICulture.
        return SR.GetString("EnableTracing", CultureInfo.CurrentCulture);
      }
    }

    /// <summary>
    /// Looks up a localized string similar to Live Query Mode.
    /// </summary>
    public static string LiveQueryMode
    {
      get
      {
        return SR.GetString("LiveQueryMode", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Agent Mode.
    /// </summary>
    public static string AgentMode
    {
      get
      {
        return SR.GetString("AgentMode", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to In this mode Dashboard Server will load the data from this connection, into time based underlying cluster and apply incremental refresh means it retrieves newly available or updated data since the last refresh.
    /// </summary>
    public static string ExtractModeToolTip
    {
      get
      {
        return SR.GetString("ExtractModeToolTip", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to In this mode Dashboard Server will load the data from this connection, into time based underlying cluster. Dashboard Server will not apply the incremental refresh and will return all available data from source system on each dashboard refresh.
    /// </summary>
    public static string LiveQueryModeToolTip
    {
      get
      {
        return SR.GetString("LiveQueryModeToolTip", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to In this mode Dashboard Server will not load the data from this connection, in time based underlying cluster and data will be loaded from on demand connection always on each dashboard refresh.
    /// </summary>
    public static string AgentModeToolTip
    {
      get
      {
        return SR.GetString("AgentModeToolTip", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Cloud.
    /// </summary>
    public static string CloudType
    {
      get
      {
        return SR.GetString("CloudType", CultureInfo.CurrentUICulture);
      }
    }

    /// <summary>
    /// Returns the "CloudShareableLink" resource for the UI culture; no default text is documented
    /// here, so the wording lives only in the resource file.
    /// </summary>
    public static string CloudShareableLink
    {
      get
      {
        return SR.GetString("CloudShareableLink", CultureInfo.CurrentUICulture);
      }
    }

    /// <summary>
    /// Returns the "FilesFromServer" resource for the UI culture; as with the property above, the
    /// text is defined only in the resource file.
    /// </summary>
    public static string FilesFromServer
    {
      get
      {
        return SR.GetString("FilesFromServer", CultureInfo.CurrentUICulture);
      }
    }

    /// <summary>
    /// Looks up a localized string similar to Username:.
    /// </summary>
    public static string CloudUserName
    {
        get
        {
            return SR.GetString("CloudUserName", CultureInfo.CurrentUICulture);
        }
    }

    /// <summary>
    /// Looks up a localized string similar to Password:.
    /// </summary>
    public static string CloudPassword
    {
        get
        {
            return SR.GetString("CloudPassword", CultureInfo.CurrentUICulture);
        }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Dropbox:.
    /// </summary>
    public static string CloudDropbox
    {
        get
        {
            return SR.GetString("CloudDropbox", CultureInfo.CurrentUICulture);
        }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Google Drive:.
    /// </summary>
    public static string CloudGoogleDrive
    {
      get
      {
        return SR.GetString("CloudGoogleDrive", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Dashboard Server.
    /// </summary>
    public static string CloudDashboardServer
    {
      get
      {
        return SR.GetString("CloudDashboardServer", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to OneDrive:.
    /// </summary>
    public static string CloudOneDrive
    {
        get
        {
            return SR.GetString("CloudOneDrive", CultureInfo.CurrentUICulture);
        }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Local File Storage:.
    /// </summary>
    public static string Local
    {
      get
      {
        return SR.GetString("Local", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to File Storage:.
    /// </summary>
    public static string FileStorage
    {
      get
      {
        return SR.GetString("FileStorage", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Publish Destination.
    /// </summary>
    public static string PublishMode
    {
      get
      {
        return SR.GetString("PublishMode", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Please enter a valid URL..
    /// </summary>
    public static string ValidCloudUrlAlertMessage
    {
      get
      {
        return SR.GetString("ValidCloudUrlAlertMessage", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Please select Cloud Type (Dropbox or Google Drive)..
    /// </summary>
    public static string SelectCloudTypeAlertMessage
    {
      get
      {
        return SR.GetString("SelectCloudTypeAlertMessage", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Please select a valid file from server..
    /// </summary>
    public static string SelectServerFileAlertMessage
    {
      get
      {
        return SR.GetString("SelectServerFileAlertMessage", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Please open the shared link and copy the URL from browser..
    /// </summary>
    public static string CloudLinkEmptyErrorMessage
    {
      get
      {
        return SR.GetString("CloudLinkEmptyErrorMessage", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to View Log Files.
    /// </summary>
    public static string ViewLogFiles
    {
        get
        {
          // ViewLogFiles uses CurrentCulture, unlike the server explorer strings around it.
          return SR.GetString("ViewLogFiles", CultureInfo.CurrentCulture);
        }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Dashboard server.
    /// </summary>
    public static string ServerExplorerDashboardServer
    {
      get
      {
        return SR.GetString("ServerExplorerDashboardServer", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Literal.
    /// </summary>
    public static string DashboardParmeterContextMenuLitral
    {
      get {
        // The "DashboardParmeter...Litral" key spelling is part of the resource name and must stay
        // as written for the lookup to succeed.
        return SR.GetString("DashboardParmeterContextMenuLitral", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Data Column.
    /// </summary>
    public static string DashboardParmeterContextMenuDataColumn
    {
      get {
        return SR.GetString("DashboardParmeterContextMenuDataColumn", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Dip server.
    /// </summary>
    public static string ServerExplorerDIPServer
    {
      get
      {
        return SR.GetString("ServerExplorerDIPServer", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Data models.
    /// </summary>
    public static string ServerExplorerDataModel
    {
      get
      {
        return SR.GetString("ServerExplorerDataModel", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Please wait while dashboard loads from the Dashboard Server..
    /// </summary>
    public static string ServerExplorerWaitForServerLoad
    {
      get
      {
        return SR.GetString("ServerExplorerWaitForServerLoad", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Dashboards.
    /// </summary>
    public static string ServerExplorerDashboards
    {
      get
      {
        return SR.GetString("ServerExplorerDashboards", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Data sources.
    /// </summary>
    public static string ServerExplorerDataSources
    {
      get
      {
        return SR.GetString("ServerExplorerDataSources", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Widgets.
    /// </summary>
    public static string ServerExplorerWidgets
    {
      get
      {
        return SR.GetString("ServerExplorerWidgets", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Files.
    /// </summary>
    public static string ServerExplorerFiles
    {
      get
      {
        return SR.GetString("ServerExplorerFiles", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Fetching Dashboard Server details from server.
    /// </summary>
    public static string ServerExplorerFetchingDashboardServerDetails
    {
      get
      {
        return SR.GetString("ServerExplorerFetchingDashboardServerDetails", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Please wait while Dashboard Server details loads from server..
    /// </summary>
    public static string ServerExplorerWaitForDashboardServerLoad
    {
      get
      {
        return SR.GetString("ServerExplorerWaitForDashboardServerLoad", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Fetching dashboards from server.
    /// </summary>
    public static string ServerExplorerFetchingDashboardsFromServer
    {
      get
      {
        return SR.GetString("ServerExplorerFetchingDashboardsFromServer", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Please wait while dashboards loads from server..
    /// </summary>
    public static string ServerExplorerWaitForDashboardLoad
    {
      get
      {
        return SR.GetString("ServerExplorerWaitForDashboardLoad", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Fetching data sources from server.
    /// </summary>
    public static string ServerExplorerFetchingDatasourceFromServer
    {
      get
      {
        return SR.GetString("ServerExplorerFetchingDatasourceFromServer", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Please wait while data sources loads from server..
    /// </summary>
    public static string ServerExplorerWaitForDatasourceLoad
    {
      get
      {
        return SR.GetString("ServerExplorerWaitForDatasourceLoad", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Fetching widgets from server.
    /// </summary>
    public static string ServerExplorerFetchingWidgetsFromServer
    {
      get
      {
        return SR.GetString("ServerExplorerFetchingWidgetsFromServer", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Please wait while custom widgets loads from server..
    /// </summary>
    public static string ServerExplorerWaitForWidgetsLoad
    {
      get
      {
        return SR.GetString("ServerExplorerWaitForWidgetsLoad", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to User already exists..
    /// </summary>
    public static string ServerExplorerSameUserAlreadyExist
    {
      get
      {
        return SR.GetString("ServerExplorerSameUserAlreadyExist", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Add new Dashboard Server.
    /// </summary>
    public static string ServerExplorerAddServer
    {
      get
      {
        return SR.GetString("ServerExplorerAddServer", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Add new data models.
    /// </summary>
    public static string ServerExplorerAddModel
    {
      get
      {
        return SR.GetString("ServerExplorerAddModel", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Add new data sources.
    /// </summary>
    public static string ServerExplorerAddDataSources
    {
      get
      {
        return SR.GetString("ServerExplorerAddDataSources", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Server Explorer.
    /// </summary>
    public static string ServerExplorer
    {
      get
      {
        return SR.GetString("ServerExplorer", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Server Explorer.
    /// </summary>
    public static string ServerExplorerHeader
    {
      get
      {
        return SR.GetString("ServerExplorerHeader", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Create new in-memory data source.
    /// </summary>
    public static string DataSourceToolBarUserControlCreateDataSource
    {
      get
      {
        return SR.GetString("DataSourceToolBarUserControlCreateDataSource", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Data source already exists..
    /// </summary>
    public static string DipDatasourceExist
    {
      get
      {
        return SR.GetString("DipDatasourceExist", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Data source added successfully..
    /// </summary>
    public static string DipDatasourceCreated
    {
      get
      {
        return SR.GetString("DipDatasourceCreated", CultureInfo.CurrentUICulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Please provide valid connection details..
    /// </summary>
    public static string DipInvalidConnectionDetails
    {
      get
      {
        return SR.GetString("DipInvalidConnectionDetails", CultureInfo.CurrentUICulture);
      }
    }

    /// <summary>
    /// Looks up a localized string similar to List.
    /// </summary>
    public static string DashboardParmeterContextMenuList
    {
      get {
        // The parameter context menu keys all resolve with CurrentCulture, while the server
        // explorer keys above use CurrentUICulture.
        return SR.GetString("DashboardParmeterContextMenuList", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Date.
    /// </summary>
    public static string DashboardParmeterContextMenuDate
    {
      get {
        return SR.GetString("DashboardParmeterContextMenuDate", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Data Source.
    /// </summary>
    public static string DashboardParmeterContextMenuDataSource
    {
      get
      {
        return SR.GetString("DashboardParmeterContextMenuDataSource", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to List of values.
    /// </summary>
    public static string DashboardParmeterContextMenuListOfValues
    {
      get {
        return SR.GetString("DashboardParmeterContextMenuListOfValues", CultureInfo.CurrentCulture);
      }
    }

    /// <summary>
    /// Looks up a localized string similar to Value as.
    /// </summary>
    public static string DashboardParmeterContextMenuValueAs
    {
      get {
        return SR.GetString("DashboardParmeterContextMenuValueAs", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Display as.
    /// </summary>
    public static string DashboardParmeterContextMenuDisplayAs
    {
      get {
        return SR.GetString("DashboardParmeterContextMenuDisplayAs", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Enter values.
    /// </summary>
    public static string DashboardParmeterContextMenuEnterValues
    {
      get {
        return SR.GetString("DashboardParmeterContextMenuEnterValues", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Add dashboard parameter.
    /// </summary>
    public static string DashboardParmeterAddDashboardParameterContent
    {
      get {
        return SR.GetString("DashboardParmeterAddDashboardParameterContent", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Value.
    /// </summary>
    public static string StoredProcedureParameterTypeValue
    {
      get {
        // The generic "Value" text is stored under a stored-procedure key, so other screens
        // reusing this property share its translation.
        return SR.GetString("StoredProcedureParameterTypeValue", CultureInfo.CurrentCulture);
      }
    }
    
    /// <summary>
    /// Looks up a localized string similar to Associate this parameter to EJs default parameter value.
    /// </summary>
    public static string DashboardParmeterDefautValueInformation
    {
      get {
        // The key spelling "Defaut" is part of the resource name; property and key must keep
        // matching the resource entry.
        return SR.GetString("DashboardParmeterDefautValueInformation", CultureInfo.CurrentCulture);
      }
    }
  }
}
