using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Syncfusion.Dashboard.Base.Serialization;
using Syncfusion.DashboardService.Model;
using Syncfusion.DashboardService.ResourceHandler;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.ServiceModel.Web;
using System.Web.Script.Serialization;
using DataTable = System.Data.DataTable;

namespace Syncfusion.DashboardService
{
    /// <summary>
    /// Represents a class for processing dashboard data.
    /// </summary>
    public partial class DashboardDataProcessor : IDisposable
    {
        /// <summary>
        /// Represents the resource wrapper shared by all instances.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible")]
        public static DashboardResourceWrapper _resourceWrapper;

        /// <summary>
        /// Holds a numeric value.
        /// </summary>
        private double value;

        /// <summary>
        /// Holds the custom legend text.
        /// </summary>
        private string CustomLegendText;

        /// <summary>
        /// Backing store for XLabel.
        /// </summary>
        private string xLabel = string.Empty;

        /// <summary>
        /// Backing store for YLabel.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "Had One reference in DashboardDataProcessor.cs - (2264, 32) : this.XLabel = this.yLabel = this.XAxisLabelFormat = this.YAxisLabelFormat = string.Empty);")]
        private string yLabel = string.Empty;

        /// <summary>
        /// Backing store for XAxisLabelFormat.
        /// </summary>
        private string xAxisLabelFormat = string.Empty;

        /// <summary>
        /// Backing store for YAxisLabelFormat.
        /// </summary>
        private string yAxisLabelFormat = string.Empty;

        /// <summary>
        /// Holds the multi currency value.
        /// </summary>
        private string multiCurrency = string.Empty;

        /// <summary>
        /// Backing store for PrimaryAxisMaximumValueColumnName.
        /// </summary>
        private string primaryAxisMaximumValueColumnName = string.Empty;

        /// <summary>
        /// Backing store for secondaryAxisMaximumValueColumnName.
        /// </summary>
        private string secondaryAxisMaximumValueColumnName = string.Empty;

        /// <summary>
        /// Holds filtered data view.
        /// </summary>
        private DataView filterDataView = new DataView();

        /// <summary>
        /// Backing store for PrimaryAxisTitle.
        /// </summary>
        private string primaryAxisTitle = string.Empty;

        /// <summary>
        /// Backing store for SecondaryAxisTitle.
        /// </summary>
        private string secondaryAxisTitle = string.Empty;

        /// <summary>
        /// Json serializer.
        /// </summary>
        private JavaScriptSerializer serializer = new JavaScriptSerializer();

        /// <summary>
        /// Backing store for IsAllSecondary.
        /// </summary>
        private bool isAllSecondary;

        /// <summary>
        /// Backing store for IsAllPrimary.
        /// </summary>
        private bool isAllPrimary;

        /// <summary>
        /// Represents the resource wrapper.
        /// </summary>
        private DashboardResourceWrapper resourceWrapper = new DashboardResourceWrapper();

        /// <summary>
        /// Represents the weight value.
        /// </summary>
        private string weightValue;

        /// <summary>
        /// Represents the color value.
        /// </summary>
        private string colorValue;

        /// <summary>
        /// Represents the informative error message.
        /// </summary>
        private string informativeErrorMessage = string.Empty;

        /// <summary>
        /// Represents the boolean value for disposing obejects.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// To store the current dahboard settings
        /// </summary>
        private Settings currentDashboardSettings;

        /// <summary>
        /// Dictionary object to hold the virtual scrolling settings of each control
        /// </summary>
        internal ConcurrentDictionary<string, ControlVirtualScrollingSettings> ControlVirtualSettingsValue = new ConcurrentDictionary<string, ControlVirtualScrollingSettings>();

        /// <summary>
        /// Initializes a new instance of the DashboardDataProcessor class
        /// </summary>
        public DashboardDataProcessor()
        {
            // Raises the serializer's length limit to the maximum. Large chart and grid payloads
            // then serialize without the default length limit throwing.
            this.Serializer.MaxJsonLength = int.MaxValue;
            // Every collection is created up front, so callers of an instance built with this
            // constructor can add to them without null checks.
            this.MasterSlaveRelationData = new List<MasterSlaveRelation>();
            this.CorrectedFilterData = new List<SelectedFilterValue>();
            // The outer list copies the inner empty list, so it starts empty.
            this.MasterSlaveFilterActions = new List<MasterSlaveFilterAction>(new List<MasterSlaveFilterAction>());
            this.ClientControlInteractionData = new List<object>();
            this.TreeMapFilter = new List<InitialFilterModel>();
            this.FilterData = new List<MasterFilterClass>();
            this.DistinctValuesProportion = new List<object>();
            this.ColumnElements = new Dictionary<string, Dictionary<string, List<SchemaInfo>>>();
            this.MasterControlNullValueCustomizations = new Dictionary<string, List<NullValueCustomTexts>>();
            this.RangeData = new List<RangeNavigatorMasterData>();
            this.RelativeDateItems = new Dictionary<string, List<SchemaInfo>>();
            this.DataSourceFilters = new List<DataSourceFilter>();
            this.SeriesList = new List<List<string>>();
            this.ImpersonationMapping = new Dictionary<string, string>();
            this.PivotVirtualLoadingSettings = new Dictionary<string, List<Syncfusion.Dashboard.Base.Filter.FilterColumn>>();
            this.ImpersonationMapping = new Dictionary<string, string>();
        }

        /// <summary>
        /// Initializes a new instance of the DashboardDataProcessor class
        /// </summary>
        /// <param name="resourceWrapper">Resource wrapper.</param>
        public DashboardDataProcessor(DashboardResourceWrapper resourceWrapper)
            : this()
        {
            // This overload first runs the parameterless constructor, which sets up the instance
            // collections and the serializer limit. It then assigns the static wrapper, which all
            // instances share.
            _resourceWrapper = resourceWrapper;
        }

        /// <summary>
        /// Gets or sets InformativeErrorMessage to be displayed
        /// </summary>
        public string InformativeErrorMessage
        {
            get { return this.informativeErrorMessage; }
            set { this.informativeErrorMessage = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsClear
        /// </summary>
        public bool IsClear { get; set; }

        /// <summary>
        /// Gets or sets CorrectedFilterData to hold filter data which are shared and uses query condition
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<SelectedFilterValue> CorrectedFilterData { get; internal set; }

        /// <summary>
        /// Gets or sets MasterSlaveFilterActions to hold interrelated multiple tiles based on master filter
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<MasterSlaveFilterAction> MasterSlaveFilterActions { get; internal set; }

        /// <summary>
        /// Gets or sets Context to hold web operation context data
        /// </summary>
        public WebOperationContext Context { get; set; }

        /// <summary>
        /// Gets or sets Serializer
        /// </summary>
        public JavaScriptSerializer Serializer
        {
            get { return this.serializer; }
            set { this.serializer = value; }
        }

        /// <summary>
        /// Gets or sets RangeData to hold range navigator master data
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<RangeNavigatorMasterData> RangeData { get; internal set; }

        /// <summary>
        /// Gets or sets DefaultSelectedControls for range reset
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<DefaultSelectedControls> DefaultSelectedControls { get; internal set; }

        /// <summary>
        /// Gets or sets MasterSlaveRelationData to hold data which is interrelated with other control via range master-slave relation
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<MasterSlaveRelation> MasterSlaveRelationData { get; internal set; }

        /// <summary>
        /// Gets or sets ImpersonationMapping to map Impersonation username
        /// </summary>
        public Dictionary<string, string> ImpersonationMapping { get; internal set; }

        /// <summary>
        /// Gets or sets DataEngine
        /// </summary>
        public RelationalEngine DataEngine { get; set; }

        /// <summary>
        /// Gets RelationalDataManagerList
        /// </summary>
        public Dictionary<string, RelationalEngine> RelationalDataManagerList { get; internal set; }

        /// <summary>
        /// Gets or sets ClientControlInteractionData to hold data which is used to draw the charts at client-side upon interaction based on master filter
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<object> ClientControlInteractionData { get; internal set; }

        /// <summary>
        /// Gets or sets ResourceWrapper
        /// </summary>
        public DashboardResourceWrapper ResourceWrapper
        {
            get { return this.resourceWrapper; }
            set { this.resourceWrapper = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsAllSecondary
        /// </summary>
        public bool IsAllSecondary
        {
            get { return this.isAllSecondary; }
            set { this.isAllSecondary = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsAllPrimary
        /// </summary>
        public bool IsAllPrimary
        {
            get { return this.isAllPrimary; }
            set { this.isAllPrimary = value; }
        }

        /// <summary>
        /// Gets or sets DistinctValuesProportion
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<object> DistinctValuesProportion { get; internal set; }

        /// <summary>
        /// Gets or sets WeightValue
        /// </summary>
        public string WeightValue
        {
            get
            {
                return this.weightValue;
            }

            set
            {
                this.weightValue = value;
            }
        }

        /// <summary>
        /// Gets or sets colorValue
        /// </summary>
        public string ColorValue
        {
            get
            {
                return this.colorValue;
            }

            set
            {
                this.colorValue = value;
            }
        }

        /// <summary>
        /// Gets or sets XAxisLabelFormat
        /// </summary>
        public string XAxisLabelFormat
        {
            get
            {
                return this.xAxisLabelFormat;
            }

            set
            {
                this.xAxisLabelFormat = value;
            }
        }

        /// <summary>
        /// Gets or sets YAxisLabelFormat
        /// </summary>
        public string YAxisLabelFormat
        {
            get
            {
                return this.yAxisLabelFormat;
            }

            set
            {
                this.yAxisLabelFormat = value;
            }
        }

        /// <summary>
        /// Gets or sets XLabel
        /// </summary>
        public string XLabel
        {
            get
            {
                return this.xLabel;
            }

            set
            {
                this.xLabel = value;
            }
        }

        /// <summary>
        /// Gets or sets secondaryAxisMaximumValueColumnName
        /// </summary>
        public string SecondaryAxisMaximumValueColumnName
        {
            get
            {
                return this.secondaryAxisMaximumValueColumnName;
            }

            set
            {
                this.secondaryAxisMaximumValueColumnName = value;
            }
        }

        /// <summary>
        /// Gets or sets primaryAxisMaximumValueColumnName
        /// </summary>
        public string PrimaryAxisMaximumValueColumnName
        {
            get
            {
                return this.primaryAxisMaximumValueColumnName;
            }

            set
            {
                this.primaryAxisMaximumValueColumnName = value;
            }
        }

        /// <summary>
        /// Gets or sets primaryAxisTitle
        /// </summary>
        public string PrimaryAxisTitle
        {
            get
            {
                return this.primaryAxisTitle;
            }

            set
            {
                this.primaryAxisTitle = value;
            }
        }

        /// <summary>
        /// Gets or sets secondaryAxisTitle
        /// </summary>
        public string SecondaryAxisTitle
        {
            get
            {
                return this.secondaryAxisTitle;
            }

            set
            {
                this.secondaryAxisTitle = value;
            }
        }

        /// <summary>
        /// Gets or sets FilterData coming from master control
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<MasterFilterClass> FilterData { get; internal set; }

        /// <summary>
        /// Gets or sets the current server DateTime format.
        /// </summary>
        public string ServerDateFormat { get; set; }

        /// <summary>
        /// Gets or sets the current server TimeSpan format.
        /// </summary>
        public string ServerTimeFormat { get; set; }

        /// <summary>
        /// Gets the treemap filter
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<InitialFilterModel> TreeMapFilter { get; private set; }
        /// <summary>
        /// Gets or sets the virtual scrolling settings.
        /// </summary>
        public ControlVirtualScrollingSettings VirtualScrollingSettings { get; set; }
        /// <summary>
        /// Keyed by control. Each entry holds the filter columns used for virtual loading of that
        /// pivot control.
        /// </summary>
        internal Dictionary<string, List<Syncfusion.Dashboard.Base.Filter.FilterColumn>> PivotVirtualLoadingSettings { get; set; }
        /// <summary>
        /// Gets or sets the dashboard item.
        /// </summary>
        public DashboardItem DashboardItem { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether it is a multiple dashboard or not.
        /// </summary>
        public bool IsMultipleDashboard { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether it has a shared data source or not.
        /// </summary>
        public bool HasSharedDataSource { get; set; }

        /// <summary>
        /// Gets or sets the default value of the card control.
        /// </summary>
        public string cardDefaultValue { get; set; }

        /// <summary>
        /// Gets or sets IsUpdateDashboard
        /// </summary>
        public bool IsUpdateDashboard { get; set; }

        /// <summary>
        /// Gets or sets CurrentDashboardSettings Which holds the current dashboard settings
        /// </summary>
        public Settings CurrentDashboardSettings
        {
            get { return this.currentDashboardSettings; }
            set { this.currentDashboardSettings = value; }
        }

        /// <summary>
        /// Gets or sets the DataSourceFilters.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public List<DataSourceFilter> DataSourceFilters { get; internal set; }

        /// <summary>
        /// Gets or sets the SeriesList.
        /// </summary>
        internal List<List<string>> SeriesList { get; set; }

        /// <summary>
        /// Holds Master ControlNullValueCustomizations
        /// </summary>
        internal Dictionary<string, List<NullValueCustomTexts>> MasterControlNullValueCustomizations { get; set; }

        /// <summary>
        /// Holds relative dateitiems
        /// </summary>
        internal Dictionary<string, List<SchemaInfo>> RelativeDateItems { get; set; }

        /// <summary>
        /// holds master control elements
        /// </summary>
        internal Dictionary<string, Dictionary<string, List<SchemaInfo>>> ColumnElements { get; set; }

        /// <summary>
        /// Gets or sets XmlDashboardsPackageObject
        /// </summary>
        public DashboardsPackage XmlDashboardsPackageObject { get; set; }

        /// <summary>
        /// Gets the GetStandardDateTimeFromJavaScriptStandardDateTime
        /// </summary>
        /// <param name="standardDateTimeString">List<string> standardDateTimeString</param>
        /// <returns>Standard DateTime List</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public static List<string> GetStandardDateTimeFromJavaScriptStandardDateTime(List<string> standardDateTimeString)
        {
            // Each entry is parsed with the invariant culture and rewritten in the sortable
            // 24-hour form "yyyy-MM-dd HH:mm:ss". The whole list must parse. A single entry that
            // does not parse throws a FormatException, and no partial list is returned.
            List<string> dateTimeList = new List<string>();
            foreach (string dateTimeString in standardDateTimeString)
            {
                dateTimeList.Add(DateTime.Parse(dateTimeString, CultureInfo.InvariantCulture).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            }

            return dateTimeList;
        }

        /// <summary>
        /// Gets the GetDateTimeFormat
        /// </summary>
        /// <param name="dateFormat">string dateFormat</param>
        /// <returns>Returns the string date time fromat</returns>
        public static string GetDateTimeFormat(string dateFormat)
        {
            // Unlike the list version above, this parse uses the current culture. The same input
            // can therefore give a different day and month on a server set to another culture. A
            // string such as "03/04/..." reads as day-first on some cultures and month-first on
            // others. The output is always the invariant "yyyy-MM-dd HH:mm:ss" form.
            return DateTime.Parse(dateFormat, CultureInfo.CurrentCulture).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets the ApplyDateFormat
        /// </summary>
        /// <param name="list">List<string> list</param>
        /// <param name="dateTimeFormat">DateTimeFormat dateTimeFormat</param>
        /// <param name="isCustomFormat">bool isCustomFormat</param>
        /// <returns>Returns the formatted string</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public static List<string> ApplyDateFormat(List<string> list, DateTimeFormat dateTimeFormat, bool isCustomFormat)
        {
            List<string> newList = new List<string>();
            DateTime date = DateTime.MaxValue;
            foreach (string item in list)
            {
                // Every formatted case expects exactly "yyyy-MM-ddTHH:mm:ss.fffZ", with three
                // fraction digits and a trailing Z. Any other shape throws a FormatException. The
                // T and Z are matched as literal characters and DateTimeStyles.None is used, so
                // the clock time is kept as written and is not shifted to local time.
                switch (dateTimeFormat)
                {
                    case DateTimeFormat.DayMonthYear:
                      date = DateTime.ParseExact(item, "yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture, DateTimeStyles.None);
                      newList.Add(date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture));

                      break;
                    case DateTimeFormat.MonthDayYear:
                        date = DateTime.ParseExact(item, "yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture, DateTimeStyles.None);
                        newList.Add(date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture));

                        break;

                    case DateTimeFormat.MonthYear:
                        date = DateTime.ParseExact(item, "yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture, DateTimeStyles.None);
                        // With isCustomFormat the month is emitted as a compact numeric key such
                        // as "yyyyMM". That key sorts correctly as text. Without it, the label is
                        // a readable "MMM yyyy" in invariant English month names.
                        newList.Add(date.ToString(isCustomFormat ? "yyyyMM" : "MMM yyyy", CultureInfo.InvariantCulture));
                        break;
                    case DateTimeFormat.Month:
                        date = DateTime.ParseExact(item, "yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture, DateTimeStyles.None);
                        newList.Add(date.ToString(isCustomFormat ? "MM" : "MMM", CultureInfo.InvariantCulture));
                        break;
                    case DateTimeFormat.DayNameOfWeek:
                      date = DateTime.ParseExact(item, "yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture, DateTimeStyles.None);
                      // In the custom form the day is numbered from 1. DayOfWeek starts at Sunday
                      // = 0, so the +1 gives Sunday = 1 through Saturday = 7.
                      if (isCustomFormat)
                      {
                        newList.Add((Convert.ToInt16(date.DayOfWeek) + 1).ToString(CultureInfo.InvariantCulture));
                      }
                      else
                      {
                        newList.Add(date.ToString("dddd", CultureInfo.InvariantCulture));
                      }
                      
                        break;
                    case DateTimeFormat.DayMonthYearHour:
                        date = DateTime.ParseExact(item, "yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture, DateTimeStyles.None);
                        // In the custom form this is again a compact numeric key, "yyyyMMddHH",
                        // with the hour in 24-hour form.
                        newList.Add(date.ToString(isCustomFormat ? "yyyyMMddHH" : "dd/MM/yyyy HH", CultureInfo.InvariantCulture));
                        break;
                    // Formats not listed here pass the item through untouched and are never
                    // parsed. An input string of any shape is therefore accepted for them.
                    default:
                        newList.Add(item);
                        break;
                }
            }

            return newList;
        }

        /// <summary>
        /// Gets the TruncateNumber
        /// </summary>
        /// <param name="inputNumber">double inputNumber</param>
        /// <param name="format">string format</param>
        /// <returns>Truncate Number</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public static List<object> TruncateNumber(double inputNumber, string format)
        {
            // Returns a two-item list: the scaled value, then the suffix letter. The suffix is an
            // empty string when no scaling applies. The culture name must be exactly "en-IN" for
            // the lakh and crore scale. Any other culture, including other Indian cultures, uses
            // the thousand, million, billion and trillion steps.
            CultureInfo currentCulture = CultureInfo.CurrentCulture;
            double truncateNumberThousands = Math.Pow(10, 3);
            double truncateNumberLakhs = Math.Pow(10, 5);
            double truncateNumberMillion = Math.Pow(10, 6);
            double truncateNumberCrores = Math.Pow(10, 7);
            double truncateNumberBillion = Math.Pow(10, 9);
            double truncateNumberTrillion = Math.Pow(10, 12);

            string calculatedNumberFormat = string.Empty;
            // The input is rounded to two decimals before any comparison. A value of 999.996
            // becomes 1000 and so falls into the thousand band.
            double res = Math.Round(inputNumber, 2);
            double calculatedValue = res;

            List<object> truncateNumberList = new List<object>();
            if (currentCulture.Name == "en-IN")
            {
                // An explicit format forces that divisor whatever the size of the number. A letter
                // not handled in this branch returns the rounded value with an empty suffix. In
                // en-IN the accepted letters are K, L, M, C, B and T.
                if (format != null)
                {
                    switch (format)
                    {
                        case "K":
                            calculatedValue = CalculateFraction(res, truncateNumberThousands);
                            calculatedNumberFormat = format;
                            break;
                        case "L":
                            calculatedValue = CalculateFraction(res, truncateNumberLakhs);
                            calculatedNumberFormat = format;
                            break;
                        case "M":
                            calculatedValue = CalculateFraction(res, truncateNumberMillion);
                            calculatedNumberFormat = format;
                            break;
                        case "C":
                            calculatedValue = CalculateFraction(res, truncateNumberCrores);
                            calculatedNumberFormat = format;
                            break;
                        case "B":
                            calculatedValue = CalculateFraction(res, truncateNumberBillion);
                            calculatedNumberFormat = format;
                            break;
                        case "T":
                            calculatedValue = CalculateFraction(res, truncateNumberTrillion);
                            calculatedNumberFormat = format;
                            break;
                        default:
                            break;
                    }

                    truncateNumberList.Add(calculatedValue);
                    truncateNumberList.Add(calculatedNumberFormat);

                    return truncateNumberList;
                }
                else if (inputNumber < -1000)
                {
                    res = Math.Round(res);
                    // In the Indian scale a band runs from its own divisor up to the next divisor.
                    // The ranges are: thousand below 1e5, lakh below 1e6, million below 1e7, crore
                    // below 1e9, billion below 1e12, and trillion from there up.
                    if ((res >= truncateNumberThousands && res < truncateNumberLakhs) || (res <= -truncateNumberThousands && res > -truncateNumberLakhs))
                    {
                        calculatedValue = CalculateFraction(res, truncateNumberThousands);
                        calculatedNumberFormat = "K";
                    }
                    else if ((res >= truncateNumberLakhs && res < truncateNumberMillion) || (res <= -truncateNumberLakhs && res > -truncateNumberMillion))
                    {
                        calculatedValue = CalculateFraction(res, truncateNumberLakhs);
                        calculatedNumberFormat = "L";
                    }
                    else if ((res >= truncateNumberMillion && res < truncateNumberCrores) || (res <= -truncateNumberMillion && res > -truncateNumberCrores))
                    {
                        calculatedValue = CalculateFraction(res, truncateNumberMillion);
                        calculatedNumberFormat = "M";
                    }
                    else if ((res >= truncateNumberCrores && res < truncateNumberBillion) || (res <= -truncateNumberCrores && res > -truncateNumberBillion))
                    {
                        calculatedValue = CalculateFraction(res, truncateNumberCrores);
                        calculatedNumberFormat = "C";
                    }
                    else if ((res >= truncateNumberBillion && res < truncateNumberTrillion) || (res <= -truncateNumberBillion && res > -truncateNumberTrillion))
                    {
                        calculatedValue = CalculateFraction(res, truncateNumberBillion);
                        calculatedNumberFormat = "B";
                    }
                    else if (res >= truncateNumberTrillion || res <= -truncateNumberTrillion)
                    {
                        calculatedValue = CalculateFraction(res, truncateNumberTrillion);
                        calculatedNumberFormat = "T";
                    }
                    else
                    {
                        calculatedValue = res;
                    }

                    truncateNumberList.Add(calculatedValue);
                    truncateNumberList.Add(calculatedNumberFormat);

                    return truncateNumberList;
                }
                else
                {
                    // Positive values below 1000 fall through to the plain rounded value. For
                    // example, 250000 lies between 1e5 and 1e6, so it is divided by the lakh
                    // divisor and tagged "L".
                    if (res >= truncateNumberThousands && res < truncateNumberLakhs)
                    {
                        calculatedValue = CalculateFraction(res, truncateNumberThousands);

                        calculatedNumberFormat = "K";
                    }
                    else if (res >= truncateNumberLakhs && res < truncateNumberMillion)
                    {
                        calculatedValue = CalculateFraction(res, truncateNumberLakhs);
                        calculatedNumberFormat = "L";
                    }
                    else if (res >= truncateNumberMillion && res < truncateNumberCrores)
                    {
                        calculatedValue = CalculateFraction(res, truncateNumberMillion);
                        calculatedNumberFormat = "M";
                    }
                    else if (res >= truncateNumberCrores && res < truncateNumberBillion)
                    {
                        calculatedValue = CalculateFraction(res, truncateNumberCrores);
                        calculatedNumberFormat = "C";
                    }
                    else if (res >= truncateNumberBillion && res < truncateNumberTrillion)
                    {
                        calculatedValue = CalculateFraction(res, truncateNumberBillion);
                        calculatedNumberFormat = "B";
                    }
                    else if (res >= truncateNumberTrillion)
                    {
                        calculatedValue = CalculateFraction(res, truncateNumberTrillion);
                        calculatedNumberFormat = "T";
                    }
                    else
                    {
                        calculatedValue = res;
                    }

                    truncateNumberList.Add(calculatedValue);
                    truncateNumberList.Add(calculatedNumberFormat);

                    return truncateNumberList;
                }
            }
            else
            {
                // Outside en-IN only K, M, B and T are recognised. "L" or "C" here returns the
                // rounded value with an empty suffix.
                if (format != null)
                {
                    switch (format)
                    {
                        case "K":
                            calculatedValue = CalculateFraction(res, truncateNumberThousands);
                            calculatedNumberFormat = format;
                            break;
                        case "M":
                            calculatedValue = CalculateFraction(res, truncateNumberMillion);
                            calculatedNumberFormat = format;
                            break;
                        case "B":
                            calculatedValue = CalculateFraction(res, truncateNumberBillion);
                            calculatedNumberFormat = format;
                            break;
                        case "T":
                            calculatedValue = CalculateFraction(res, truncateNumberTrillion);
                            calculatedNumberFormat = format;
                            break;
                        default:
                            break;
                    }

                    truncateNumberList.Add(calculatedValue);
                    truncateNumberList.Add(calculatedNumberFormat);

                    return truncateNumberList;
                }
                else if (inputNumber < -1000)
                {
                    // Negative inputs below -1000 are rounded to whole numbers before banding,
                    // just as in the en-IN branch.
                    res = Math.Round(res);
                    if ((res >= truncateNumberThousands && res < truncateNumberMillion) || (res <= -truncateNumberThousands && res > -truncateNumberMillion))
                    {
                        calculatedValue = CalculateFraction(res, truncateNumberThousands);
                        calculatedNumberFormat = "K";
                    }
                    else if ((res >= truncateNumberMillion && res < truncateNumberBillion) || (res <= -truncateNumberMillion && res > -truncateNumberBillion))
                    {
                        calculatedValue = CalculateFraction(res, truncateNumberMillion);
                        calculatedNumberFormat = "M";
                    }
                    else if ((res >= truncateNumberBillion && res < truncateNumberTrillion) || (res <= -truncateNumberBillion && res > -truncateNumberTrillion))
                    {
                        calculatedValue = CalculateFraction(res, truncateNumberBillion);
                        calculatedNumberFormat = "B";
                    }
                    else if (res >= truncateNumberTrillion || res <= -truncateNumberTrillion)
                    {
                        calculatedValue = CalculateFraction(res, truncateNumberTrillion);
                        calculatedNumberFormat = "T";
                    }
                    else
                    {
                        calculatedValue = res;
                    }

                    truncateNumberList.Add(calculatedValue);
                    truncateNumberList.Add(calculatedNumberFormat);

                    return truncateNumberList;
                }
                else
                {
                    // The Western bands are: thousand below 1e6, million below 1e9, billion below
                    // 1e12, and trillion from there up. For example, 12345.678 rounds to 12345.68,
                    // lies in the thousand band, and gets the suffix "K".
                    if (res >= truncateNumberThousands && res < truncateNumberMillion)
                    {
                        calculatedValue = CalculateFraction(res, truncateNumberThousands);
                        calculatedNumberFormat = "K";
                    }
                    else if (res >= truncateNumberMillion && res < truncateNumberBillion)
                    {
                        calculatedValue = CalculateFraction(res, truncateNumberMillion);
                        calculatedNumberFormat = "M";
                    }
                    else if (res >= truncateNumberBillion && res < truncateNumberTrillion)
                    {
                        calculatedValue = CalculateFraction(res, truncateNumberBillion);
                        calculatedNumberFormat = "B";
                    }
                    else if (res >= truncateNumberTrillion)
                    {
                        calculatedValue = CalculateFraction(res, truncateNumberTrillion);
                        calculatedNumberFormat = "T";
                    }
                    else
                    {
                        calculatedValue = res;
                    }

                    truncateNumberList.Add(calculatedValue);
                    truncateNumberList.Add(calculatedNumberFormat);

                    return truncateNumberList;
                }
            }
        }

        /// <summary>
        /// Gets the value based on the division applied
        /// </summary>
        /// <param name="rangeStartValue">start value of range</param>
        /// <param name="rangeEndValue">end value of range</param>
        /// <param name="value">value to calculate</param>
        /// <returns>returns the caliculated value</returns>
        public static double CalculateRangeEndValue(double rangeStartValue, double rangeEndValue, double value)
        {
            // Moves the range end outward to the next multiple of the interval "value", measured
            // from the range start. Each branch handles one sign combination of start and end.
            // When the start is 0, the first matching branch wins. A value of 0 makes the
            // remainder NaN, and the returned end is then NaN.
            double calculatedValue;

            if (rangeEndValue >= 0 && rangeStartValue >= 0)
            {
                // With both ends non-negative, the distance is the difference of the magnitudes.
                // For start 0, end 37 and value 10: the remainder is 7, so calculatedValue is 3
                // and the end becomes 40.
                calculatedValue = value - Math.Abs((Math.Abs(rangeStartValue) - Math.Abs(rangeEndValue)) % value);

                // When the span is already a whole multiple, the remainder is 0 and
                // calculatedValue equals value, so the end is left unchanged. For example, start 0
                // and end 40 with value 10 stays at 40.
                if (!calculatedValue.Equals(value))
                {
                    rangeEndValue = Math.Round(rangeEndValue + calculatedValue);
                }
            }
            else if (rangeEndValue >= 0 && rangeStartValue <= 0)
            {
                // When the range crosses zero, the span is the sum of both magnitudes. For start
                // -5, end 12 and value 10: the span is 17, the remainder is 7, calculatedValue is
                // 3, and the end becomes 15.
                calculatedValue = value - Math.Abs((Math.Abs(rangeStartValue) + Math.Abs(rangeEndValue)) % value);

                if (!calculatedValue.Equals(value))
                {
                    rangeEndValue = Math.Round(rangeEndValue + calculatedValue);
                }
            }
            else if (rangeEndValue <= 0 && rangeStartValue <= 0)
            {
                // For ranges that are entirely negative, the end is pushed further below zero. For
                // start 0, end -37 and value 10: calculatedValue is 3 and the end becomes -40.
                calculatedValue = value - Math.Abs((Math.Abs(rangeStartValue) - Math.Abs(rangeEndValue)) % value);

                if (!calculatedValue.Equals(value))
                {
                    rangeEndValue = Math.Round(rangeEndValue - calculatedValue);
                }
            }
            else if (rangeEndValue <= 0 && rangeStartValue >= 0)
            {
                calculatedValue = value - Math.Abs((Math.Abs(rangeStartValue) + Math.Abs(rangeEndValue)) % value);

                if (!calculatedValue.Equals(value))
                {
                    rangeEndValue = Math.Round(rangeEndValue - calculatedValue);
                }
            }

            // A second pass aligns the end itself to a multiple of value, not the span. For value
            // 10, any non-zero remainder triggers this pass. For larger values, the remainder is
            // checked for a multiple of 10. For example, end 30 with value 25 leaves a remainder
            // of 5, so the end becomes 50.
            if ((rangeEndValue % value) % 10 != 0)
            {
                rangeEndValue += value - (rangeEndValue % value);
            }

            return rangeEndValue;
        }

        /// <summary>
        /// Sorts based on sorting column with direction
        /// </summary>
        /// <param name="xmlDashboardsPackageObject">current dashboard object</param>
        /// <param name="resultTable">result table</param>
        /// <param name="schema">schema info</param>
        /// <param name="chartControl">chart control</param>
        /// <param name="isQueryMode">is query mode enabled</param>
        /// <returns>result table</returns>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "Reviewed")]
        public static DataTable ApplyDataProcessor(DashboardsPackage xmlDashboardsPackageObject, DataTable resultTable, List<SchemaInfo> schema, ChartItem chartControl, bool isQueryMode)
        {
            // The chart's report name must match a report in the current dashboard. The same name
            // is written back to the result table as its TableName.
            RelationalReport report = xmlDashboardsPackageObject.CurrentDashboard.Reports.FindReportByName(chartControl.ReportName);
            // Date columns are converted before sorting, so the sort receives the table already in
            // its converted form.
            resultTable = DashboardDataProcessor.SetDateTimeFormatIfAny(schema, resultTable);
            // When no sorted measure is set, an empty column name is passed in, and the sort type
            // and chart type alone decide the order.
            resultTable = DashboardDataProcessor.ApplySortingOrder(resultTable, (chartControl.Properties.SortedMeasure != null) ? chartControl.Properties.SortedMeasure.UniqueColumnName : string.Empty, chartControl.Properties.SortType, chartControl.Properties.ChartType, report, isQueryMode);
            resultTable.TableName = chartControl.ReportName;

            return resultTable;
        }
    }
}
