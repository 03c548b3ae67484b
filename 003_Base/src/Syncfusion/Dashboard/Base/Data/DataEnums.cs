namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// The role of a column in a widget: a dimension, a measure or one of the computed kinds.
    /// </summary>
    public enum FieldType
    {
        Dimension,
        Measure,
        Attribute,
        Axis,
        Value,
        Date,
        Number,
        String,
        Level,
        Pivot,
        MeasureValues,
        CalculatedField,
        CalculatedMeasure,
        CalculatedText,
        DimensionText,
        CustomFormatFilter
    }

    /// <summary>
    /// Where a column sits in a widget's data (axis, value, series...) and on which chart axis.
    /// </summary>
    public enum AxisType
    {
        None,
        Axis,
        Value,
        Row,
        Column,
        Measure,
        Calculated,
        FactorValue,
        Library,
        Shape,
        Top,
        Primary,
        Secondary,
        PrimaryAxis,
        SecondaryAxis,
        YAxisSecondary
    }

    /// <summary>
    /// The sort order of a column. ASC/DESC/NONE are the spellings used for SQL-like sorting.
    /// </summary>
    public enum SortDirection
    {
        None,
        Ascending,
        Descending,
        Unsorted,
        NONE = None,
        ASC = Ascending,
        DESC = Descending
    }

    /// <summary>
    /// How a measure value is shown.
    /// </summary>
    public enum DataValueFormat
    {
        NoFormat,
        Standard,
        Number,
        Numeric,
        Decimal,
        Double,
        Currency,
        Percentage,
        Percent,
        Date
    }

    /// <summary>
    /// The unit a number is abbreviated to.
    /// </summary>
    public enum NumberFormat
    {
        Auto,
        None,
        Thousands,
        Lahks,
        Millions,
        Crores,
        Billions
    }

    /// <summary>
    /// How negative numbers are written.
    /// </summary>
    public enum NegativeValueFormat
    {
        Normal,
        Negative,
        Brackets
    }

    /// <summary>
    /// The kind of data label a chart shows.
    /// </summary>
    public enum DataLabelFormat
    {
        Value,
        Percentage
    }

    /// <summary>
    /// The sort order of a bar chart or a grid by measure.
    /// </summary>
    public enum BarChartSortType
    {
        User,
        Ascending,
        Descending
    }

    /// <summary>
    /// How a null value is displayed.
    /// </summary>
    public enum NullValueDisplayMode
    {
        Null,
        NoDisplay
    }

    /// <summary>
    /// The way credentials are passed to the data source.
    /// </summary>
    public enum CredentialRetrievalType
    {
        Other,
        UseCurrentUser,
        WindowsAuthentication,
        Impersonation,
        Multiple
    }

    /// <summary>
    /// The kind of custom date/time display.
    /// </summary>
    public enum CustomDateTimeDisplayMode
    {
        None,
        CustomLongDate,
        CustomLongDateLongTime
    }

    /// <summary>
    /// Custom date display formats.
    /// </summary>
    public enum DateCustomDisplayFormat
    {
        short_date,
        long_date
    }

    /// <summary>
    /// Custom date and time display formats.
    /// </summary>
    public enum DateTimeCustomDisplayFormat
    {
        short_date_short_time,
        long_date_long_time
    }

    /// <summary>
    /// The kind of a delta (KPI) column.
    /// </summary>
    public enum DeltaColumnType
    {
        None,
        KpiIndicatorBar
    }

    /// <summary>
    /// The provider of a data source. Several spellings of one provider stand as aliases: File and
    /// ExcelWorkbook are the file sources (Excel, CSV, JSON, XER), CustomSQL is SQLite, and ODBC with a
    /// DBMS kind (Odbc, ODBC, OdbcAnsiSQL) is another provider than the ANSI SQL ODBC source of any
    /// driver (OdbcAnsiSql, OdbcAnsiSQL_ExternalData).
    /// </summary>
    public enum ConnectionProviderType
    {
        SqlServer,
        SQLite,
        Csv,
        PostgreSQL,
        MySql,
        Excel,
        SSAS,
        Hive,
        Oracle,
        Odbc,
        AZURE,
        SAP,
        CloudDirectQuery,
        ADOMD,
        OdbcAnsiSqlExternalData,
        AzureTableStorage,
        SalesForce,
        WebData,
        Json,
        SQLCE,
        SsasTabular,
        Sql = SqlServer,
        SQL = SqlServer,
        MicrosoftSqlServer = SqlServer,
        Sqlite = SQLite,
        CustomSQL = SQLite,
        CSV = Csv,
        PostgreSql = PostgreSQL,
        POSTGRESQL = PostgreSQL,
        PostGresSQL = PostgreSQL,
        MySQL = MySql,
        Ssas = SSAS,
        Olap = SSAS,
        OLAP = SSAS,
        MSSQLSERVERAS = SSAS,
        Ssas_Tabular = SsasTabular,
        File = Excel,
        ExcelWorkbook = Excel,
        ODBC = Odbc,
        OdbcAnsiSQL = Odbc,
        OdbcAnsiSql = OdbcAnsiSqlExternalData,
        OdbcAnsiSQL_ExternalData = OdbcAnsiSqlExternalData,
        AzureStorageTable = AzureTableStorage,
        AzureTables = AzureTableStorage,
        Salesforce = SalesForce,
        CRest = SalesForce,
        Web = WebData,
        JSON = Json
    }

    /// <summary>
    /// The date parts a date column can be grouped or shown by.
    /// </summary>
    public enum DateTimeFormat
    {
        None,
        Default,
        NoFormat,
        AutoFormat,
        Standard,
        StandardDateTime,
        Date,
        DateTime,
        DateValue,
        ShortDate,
        ShortDatePattern,
        ShortTimePattern,
        Sortable,
        Timestamp,
        Year,
        YYYY,
        QuarterYear,
        YearWithQuarter,
        YYYYQQ,
        QuarterWithoutDate,
        MonthYear,
        YearMonth,
        YearAndMonth,
        MonthAndYear,
        Month,
        MonthName,
        WeekYear,
        WeekAndYear,
        Weekday,
        DayOfWeek,
        DayName,
        DayNameOfWeek,
        Day,
        DayMonth,
        DayMonthYear,
        DateMonthYear,
        MonthDayYear,
        MiddleMonthDay,
        YearMonthDay,
        YYYYMMDD,
        Year_Month_Day,
        YearDate,
        DateWithNameOfDay,
        DateHour,
        DayMonthYearHour,
        YearMonthDayHour,
        Year_Month_Date_Hour,
        RoundToHour,
        MonthDayYearhyphenWith24Hrs,
        TimeWithHHFormat,
        TimeWithHHMMFormat,
        TimeWithHHMMSSFormat,
        TimeWithSSFormat,
        LocalDate,
        GlobalDate,
        LocalDateAndTimeMilliSec,
        LocalDateAndTimeMilliSecMin,
        YearWithIntervals,
        CustomCalendar,
        DateRange,
        Relative,
        RelativeDate
    }
}
