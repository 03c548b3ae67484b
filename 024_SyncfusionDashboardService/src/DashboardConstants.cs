using System;

namespace Syncfusion.DashboardService
{
    /// <summary>
    /// This class contains all the constant values that are used in the dashboard.
    /// </summary>
    internal static class DashboardConstants
    {

        /// <summary>
        /// This is the key "ExportSettings". It differs from the constant name ExportListType, so
        /// search by the string value when tracing its use.
        /// </summary>
        internal const string ExportListType = "ExportSettings";
        /// <summary>
        /// This is a Windows executable file name with its ".exe" extension. Only the file name is
        /// held here, with no folder.
        /// </summary>
        internal const string PhantomFileName = "phantomjs.exe";
        /// <summary>
        /// This is the short key "Desc". It is separate from the Description constant, which holds
        /// "Description", so the two must not be swapped.
        /// </summary>
        internal const string Desc = "Desc";
        internal const string TabInformation = "TabInformation";
        /// <summary>
        /// The value is "RequireAuthentication", which differs from the constant name AuthRequired.
        /// </summary>
        internal const string AuthRequired = "RequireAuthentication";
        /// <summary>
        /// This is an upper-case format name. Comparisons with ordinal equality treat "image" or
        /// "Image" as a different value.
        /// </summary>
        internal const string IMAGE = "IMAGE";
        /// <summary>
        /// This is an upper-case format name, like IMAGE.
        /// </summary>
        internal const string CSV = "CSV";
        /// <summary>
        /// Load command names start with "Load" followed by the widget kind. The set runs parallel
        /// to the lower-case widget prefixes such as "gauge_".
        /// </summary>
        internal const string LoadGauge = "LoadGauge";
        internal const string LoadBubbleMap = "LoadBubbleMap";
        internal const string LoadChoroplethMap = "LoadChoroplethMap";
        /// <summary>
        /// The value is "LoadNavi", and it pairs with the NaviLower prefix "navi_".
        /// </summary>
        internal const string LoadNavi = "LoadNavi";
        internal const string LoadTreeMap = "LoadTreeMap";
        internal const string LoadFilterComboBox = "LoadFilterComboBox";
        internal const string LoadDatePicker = "LoadDatePicker";
        internal const string Title = "Title";
        /// <summary>
        /// The drill chart has its own load command, separate from LoadChart. Its inner and parent
        /// levels use GetInnerLevelDrillChart and GetParentDrillChart.
        /// </summary>
        internal const string LoadDrillChart = "LoadDrillChart";
        /// <summary>
        /// The comparison chart has a load command separate from LoadChart. Its prefix is
        /// "comparisonChart_".
        /// </summary>
        internal const string LoadComparisonChart = "LoadComparisonChart";
        internal const string LoadChart = "LoadChart";
        /// <summary>
        /// The pivot grid command is separate from LoadGrid. Its prefix is "pivotgrid_", all
        /// lower-case, unlike the camel-cased prefixes.
        /// </summary>
        internal const string LoadPivotGrid = "LoadPivotGrid";
        internal const string LoadGrid = "LoadGrid";
        internal const string LoadCard = "LoadCard";
        /// <summary>
        /// The value is "LoadSlider", while the matching prefix is "rangeSlider_". The two names do
        /// not share a stem.
        /// </summary>
        internal const string LoadSlider = "LoadSlider";
        internal const string LoadListBox = "LoadListBox";
        internal const string LoadCheckBox = "LoadCheckBox";
        /// <summary>
        /// This is the parameter key for the description. It pairs with TitleParams.
        /// </summary>
        internal const string DescriptionParams = "DescriptionParams";
        internal const string TitleParams = "TitleParams";
        /// <summary>
        /// This value is the plural key "ParamColumns".
        /// </summary>
        internal const string ParamColumns = "ParamColumns";
        internal const string ControlRelation = "ControlRelation";
        /// <summary>
        /// The value keeps the capital G in "BackGround". That differs from the Background
        /// constant, which is spelled "Background".
        /// </summary>
        internal const string FzoneBackGround = "FzoneBackGround";
        /// <summary>
        /// RowCount and ColumnCount are separate keys. Both must be present wherever a row and
        /// column pair is read.
        /// </summary>
        internal const string RowCount = "RowCount";
        internal const string ColumnCount = "ColumnCount";
        /// <summary>
        /// The spaces on both sides are part of the value, so callers can join conditions without
        /// adding their own. For example, "A" + AndString + "B" gives "A AND B". Trimming this
        /// value would run the operands into the keyword.
        /// </summary>
        internal const string AndString = " AND ";
        /// <summary>
        /// This has the same padding rule as AndString. "A" + ORString + "B" gives "A OR B". The
        /// keyword is upper-case, like " AND ".
        /// </summary>
        internal const string ORString = " OR ";
        /// <summary>
        /// This is plain "All", without parentheses. It is distinct from the "(Select All)" label.
        /// </summary>
        internal const string All = "All";
        /// <summary>
        /// This display label is wrapped in parentheses, so it differs from the plain text "Null"
        /// that a data value could contain.
        /// </summary>
        internal const string Null = "(Null)";
        /// <summary>
        /// This filter label contains a space. It must match the stored text exactly, including
        /// case and spacing.
        /// </summary>
        internal const string IsNull = "Is Null";
        internal const string IsNotNull = "Is Not Null";
        /// <summary>
        /// The label is the text "(Blanks)", not an empty string. EmptyString is the separate
        /// constant that holds "".
        /// </summary>
        internal const string Empty = "(Blanks)";
        /// <summary>
        /// The parentheses and the space are part of the label. It differs from UnSelectAll, which
        /// has no space.
        /// </summary>
        internal const string SelectAll = "(Select All)";
        /// <summary>
        /// There is no space between "UnSelect" and "All", unlike "(Select All)". Keep both
        /// spellings as they are if stored values or comparisons depend on them.
        /// </summary>
        internal const string UnSelectAll = "(UnSelectAll)";
        /// <summary>
        /// Axis names are case-sensitive strings. PrimaryAxis and SecondaryAxis differ only in
        /// their first word.
        /// </summary>
        internal const string PrimaryAxis = "PrimaryAxis";
        internal const string SecondaryAxis = "SecondaryAxis";


        #region FileConstant

        /// <summary>
        /// Contains Package XML File name
        /// </summary>
        internal const string PackageReportFile = "Dashboard.xml";

        /// <summary>
        /// Contains Package DataSource Xml File name
        /// </summary>
        internal const string PackageDataSourceFile = "DataSources.xml";

        /// <summary>
        /// Contains Package Settings Xml File name
        /// </summary>
        internal const string PackageSettingsFile = "Settings.xml";

        /// <summary>
        /// Contains Dashboard Parameter Xml File name
        /// </summary>
        internal const string DashboardParameterFile = "DashboardParameter.xml";

        /// <summary>
        /// Contains Filter folder name
        /// </summary>
        internal const string FiltersFolder = "Filters";

        /// <summary>
        /// Contains Dashboard folder name
        /// </summary>
        internal const string DashboardsFolder = "Dashboards";

        /// <summary>
        /// Contains DataSource folder name
        /// </summary>
        internal const string DataSourcesFolder = "DataSources";

        /// <summary>
        /// Contains Widget folder name
        /// </summary>
        internal const string WidgetsFolder = "Widgets";

        /// <summary>
        /// Contains Package extension name
        /// </summary>
        internal const string PackageExtn = ".SYDX";

        /// <summary>
        /// Contains Widget extension name
        /// </summary>
        internal const string WidgetExtn = ".SYDW";

        /// <summary>
        /// Contains Dashboard extension name
        /// </summary>
        internal const string DashboardExtn = "SYDX";

        /// <summary>
        /// Contains Dashboard Extraction path
        /// </summary>
        internal const string DashboardExtractionPath = "\\Dashboards";

        /// <summary>
        /// String for loading the widgets
        /// </summary>
        internal const string LoadLayout = "LoadLayout";

        /// <summary>
        /// String for initializing the dashboard
        /// </summary>
        internal const string InitializeDashboard = "Initialize";

        /// <summary>
        /// String for Inclusive Filtering
        /// </summary>
        internal const string IncludeFilter = "Include";

        /// <summary>
        /// String for Exclusive  Filtering
        /// </summary>
        internal const string ExcludeFilter = "Exclude";

        /// <summary>
        /// String for accessing XmlReader's "Description" Attribute
        /// </summary>
        internal const string Description = "Description";

        /// <summary>
        /// String for accessing XmlReader's "Culture" Attribute
        /// </summary>
        internal const string Culture = "Culture";

        /// <summary>
        /// String for accessing XmlReader's "Layout" Attribute
        /// </summary>
        internal const string Layout = "Layout";

        /// <summary>
        /// String for accessing XmlReader's "LayoutInformation" Attribute
        /// </summary>
        internal const string LayoutInformation = "LayoutInformation";

        /// <summary>
        /// String for accessing XmlReader's "FilterLayoutInformation" Attribute
        /// </summary>
        internal const string FilterLayoutInformation = "FilterLayoutInformation";

        /// <summary>
        /// String for accessing XmlReader's "Background" Attribute
        /// </summary>
        internal const string Background = "Background";

        /// <summary>
        /// String for accessing XmlReader's "BackgroundImageOpacity" Attribute
        /// </summary>
        internal const string BackgroundImageOpacity = "BackgroundImageOpacity";

        /// <summary>
        /// String for accessing XmlReader's "HasFZone" Attribute
        /// </summary>
        internal const string HasFZone = "HasFZone";

        /// <summary>
        /// String for accessing XmlReader's "HasFilterPanel" Attribute
        /// </summary>
        internal const string HasFilterPanel = "HasFilterPanel";

        /// <summary>
        /// String for accessing XmlReader's "FilterPanel" Attribute
        /// </summary>
        internal const string FilterPanel = "FilterPanel";

        /// <summary>
        /// Contains the loaded version of the SYDX file.
        /// </summary>
        internal const string LoadedVersion = "LoadedVersion";

        /// <summary>
        /// String for accessing XmlReader's "checkBox" Attribute
        /// </summary>
        internal const string CheckBoxLower = "checkBox_";

        /// <summary>
        /// String for accessing XmlReader's "listBox" Attribute
        /// </summary>
        internal const string ListBoxLower = "listBox_";

        /// <summary>
        /// String for accessing XmlReader's "rangeSlider" Attribute
        /// </summary>
        internal const string RangeSliderLower = "rangeSlider_";

        /// <summary>
        /// String for accessing XmlReader's "card" Attribute
        /// </summary>
        internal const string CardLower = "card_";

        /// <summary>
        /// String for accessing XmlReader's "grid" Attribute
        /// </summary>
        internal const string GridLower = "grid_";

        /// <summary>
        /// String for accessing XmlReader's "pivotgrid" Attribute
        /// </summary>
        internal const string PivotgridLower = "pivotgrid_";

        /// <summary>
        /// String for accessing XmlReader's "chart" Attribute
        /// </summary>
        internal const string ChartLower = "chart_";

        /// <summary>
        /// String for accessing XmlReader's "comparisonChart" Attribute
        /// </summary>
        internal const string ComparisonChartLower = "comparisonChart_";

        /// <summary>
        /// String for accessing XmlReader's "gauge" Attribute
        /// </summary>
        internal const string GaugeLower = "gauge_";

        /// <summary>
        /// String for accessing XmlReader's "bubbleMap" Attribute
        /// </summary>
        internal const string BubbleMapLower = "bubbleMap_";

        /// <summary>
        /// String for accessing XmlReader's "choroplethMap" Attribute
        /// </summary>
        internal const string ChoroplethMapLower = "choroplethMap_";

        /// <summary>
        /// String for accessing XmlReader's "navi" Attribute
        /// </summary>
        internal const string NaviLower = "navi_";

        /// <summary>
        /// String for accessing XmlReader's "treeMap" Attribute
        /// </summary>
        internal const string TreemapLower = "treeMap_";

        /// <summary>
        /// String for accessing XmlReader's "filterComboBox" Attribute
        /// </summary>
        internal const string FilterComboBoxLower = "filterComboBox_";

        /// <summary>
        /// String for accessing XmlReader's "datePicker" Attribute
        /// </summary>
        internal const string DatePickerLower = "datePicker_";

        /// <summary>
        /// String for accessing XmlReader's "label" Attribute
        /// </summary>
        internal const string LabelLower = "label_";

        /// <summary>
        /// String for accessing XmlReader's "image" Attribute
        /// </summary>
        internal const string ImageLower = "Image_";

        /// <summary>
        /// String for accessing XmlReader's "inner level drill chart" Attribute
        /// </summary>
        internal const string GetInnerLevelDrillChart = "GetInnerLevelDrillChart";

        /// <summary>
        /// String for accessing XmlReader's "parent level drill chart" Attribute
        /// </summary>
        internal const string GetParentDrillChart = "GetParentDrillChart";

        /// <summary>
        /// String for accessing XmlReader's "Error" Attribute
        /// </summary>
        internal const string Error = "Error";

        /// <summary>
        /// String for accessing XmlReader's "ConfigInfo" Attribute
        /// </summary>
        internal const string ConfigInfo = "ConfigInfo";

        /// <summary>
        /// String for accessing XmlReader's "DynamicData" Attribute
        /// </summary>
        internal const string DynamicData = "DynamicData";

        /// <summary>
        /// String for accessing the data source when it is not configured.
        /// </summary>
        internal const string NotConfigured = "NotConfigured";

        /// <summary>
        /// String for accessing XmlReader's "position" Attribute
        /// </summary>
        internal const string Position = "position";

        /// <summary>
        /// String for accessing XmlReader's "data" Attribute
        /// </summary>
        internal const string Data = "Data";

        /// <summary>
        /// String for accessing XmlReader's "FormattedData" Attribute
        /// </summary>
        internal const string FormattedData = "FormattedData";

        /// <summary>
        /// String for accessing XmlReader's "Commenting" Attribute
        /// </summary>
        internal const string CommentSettings = "EnableComment";

        /// <summary>
        /// Dashboard Resource string constant
        /// </summary>
        internal const string ResourceStrings = "Resources";

        /// <summary>
        /// String for accessing XmlReader's "OnlineDashboards" Attribute
        /// </summary>
        internal const string OnlineDashboardExtraction = "OnlineDashboards";

        /// <summary>
        /// String for accessing XmlReader's "DashboardService" Attribute
        /// </summary>
        internal const string DashboardServicePath = "DashboardService";

        /// <summary>
        /// Path string for the organisation name
        /// </summary>
        internal const string OrganizationName = "Syncfusion";

        /// <summary>
        /// Temporary discovery path for remote dashboard user
        /// </summary>
        internal const string TempDir = "\\Temp\\";

        /// <summary>
        /// Path to get the localization links by remote user
        /// </summary>
        internal const string ResourceDir = "\\Resource XMl files\\";

        /// <summary>
        /// Empty string value
        /// </summary>
        internal const string EmptyString = "";

        /// <summary>
        /// Dashboard Culture reference from settings
        /// </summary>
        internal const string WidgetCultures = "WidgetCultures";

        /// <summary>
        /// Custom Widget Culture reference from settings
        /// </summary>        
        internal const string CustomWidgetCultures = "CustomWidgetCultures";

        /// <summary>
        /// This string value all to the dashboard to determine whether it is in widget mode or not
        /// </summary>    
        internal const string IsWidget = "IsWidget";

        /// <summary>
        /// This string value Refreshsettings is used to get the refresh value in the service
        /// </summary>   
        internal const string RefreshSettings = "RefreshSettings";

        /// <summary>
        /// This string value ResourceFilename is used for the name of the resource xml
        /// </summary> 
        internal const string ResourceFileName = "Resources.";

        /// <summary>
        /// This string value determine the static resource file name
        /// </summary>  
        internal const string ViewerResource = "viewer";

        /// <summary>
        /// This string value determine the static resource file name
        /// </summary>  
        internal const string ServiceResource = "service";

        /// <summary>
        /// This string value determine the xml file name extension 
        /// </summary>  
        internal const string XMLextension = ".xml";

        /// <summary>
        /// This string value determine the html file name extension 
        /// </summary> 
        internal const string HTMLextension = ".html";

        /// <summary>
        /// This string value is used to get type tag in localized xml
        /// </summary>  
        internal const string TypeTag = "type";

        /// <summary>
        /// This string value is used to get name tag in localized xml
        /// </summary>  
        internal const string NameTag = "name";

        /// <summary>
        /// To assign the default culture name
        /// </summary>
        internal const string DefaultCultureCode = "en-US";

        /// <summary>
        /// To get the localization directory
        /// </summary>
        internal const string LocalizationDir = "Localization\\";


        /// <summary>
        /// To get the downloaded localization directory
        /// </summary>
        internal const string DownloadLocalizationDir = "DownloadedLocalization\\";
        #endregion

        #region CustomWidget Localization
        /// <summary>
        /// This string value determine the custom widget static files directory
        /// </summary>  
        internal const string CustomWidgetStaticFilesDir = "\\CustomWidgetStaticFiles\\";

        /// <summary>
        /// This string value determine the custom widgets directory
        /// </summary>  
        internal const string CustomWidgetDir = "\\Custom Widgets\\";
        #endregion

        #region Error Log
        /// <summary>
        /// The leading and trailing backslashes let this value be placed between a base folder and
        /// a file name by plain concatenation. With Path.Combine, a second argument that starts
        /// with a backslash counts as rooted, so the base path before it is dropped.
        /// </summary>
        internal const string ErrorLogDir = "\\ErrorLog\\";

        /// <summary>
        /// This value has no separators, unlike ErrorLogDir. It is the bare name "ErrorLog".
        /// </summary>
        internal const string ErrorLog = "ErrorLog";
        #endregion

        #region Expression Field

        /// <summary>
        /// The name contains a space between "Expression" and "Fields". Any path or key built from
        /// it keeps that space.
        /// </summary>
        internal const string ExpressionField = "Expression Fields";

        /// <summary>
        /// This is a static field rather than a const because char.ToString() is a method call, and
        /// a const needs a compile-time constant. The value is the one-character string for U+007F
        /// (DEL), a control character that ordinary text rarely contains. The field is not
        /// readonly, so any code in the assembly can reassign it, and every later read sees the new
        /// value.
        /// </summary>
        internal static string UniqueStringMarker = '\x7F'.ToString();

        #endregion Expression Field

        #region To support The Dashboard Parameter
        /// <summary>
        /// This string value determines the DashboardParameters.
        /// </summary>

        internal const string DashboardParameter = "DashboardParameters";

        /// <summary>
        /// This string value determines the Subtitle.
        /// </summary>

        internal const string Subtitle = "Subtitle";

        /// <summary>
        /// This string value determines the Column Variant Number.
        /// </summary>
        internal const string ColumnVariantNumber = "Number";

        /// <summary>
        /// This string value determines the Column Variant Text.
        /// </summary>
        internal const string ColumnVariantText = "Text";

        /// <summary>
        /// This string value determines the Column Variant Date.
        /// </summary>
        internal const string ColumnVariantDate = "Date";

        /// <summary>
        /// String for accessing XmlReader's "IsDashboardParameter" Attribute 
        /// Dashboard parameter appied at widget level
        /// </summary>
        internal const string IsDashboardParameter = "IsDashboardParameter";

        /// <summary>
        /// This string value determines the Date formatinng in the dashboard.
        /// </summary>
        internal const string DashboardParameterDateFormat = "yyyy/MM/dd";

        /// <summary>
        /// String for accessing XmlReader's "HasDashboardParameter" Attribute contains true if user has input dashboard parameters
        /// </summary>
        internal const string HasDashboardParameter = "HasDashboardParameter";

        /// <summary>
        /// To Xml contains the master filter details and in case required
        /// </summary>
        internal const string MasterFilterList = "MasterFilterList";
        #endregion
    }
}
