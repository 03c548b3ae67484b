/*
 * Loads the same sixteen orders, plus any extra rows, into a SQLite file, a PostgreSQL table and a
 * MariaDB table. It then groups their date column by each DateTimeFormat, custom display mode and
 * fiscal format through RelationalEngine and compares the summed amounts. Rows builds the date and
 * amount fields, runs GetDataFromMainSource, relabels the result with
 * AdvancedCustomDateFormatValues and flattens it into a label=sum string. Engines is a lazy
 * iterator that fills each table just before yielding its engine, so all three engines of a test
 * see the same rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using MySql.Data.MySqlClient;
using Npgsql;
using Syncfusion.Dashboard.Base.Data;
using Syncfusion.Dashboard.Base.Engine;
using Syncfusion.Dashboard.Base.Report;
using Xunit;

namespace Base.Tests.Core
{
    /// <summary>
    /// A date field grouped as the field's menu, the Advanced display options modes and the fiscal year start group it, on
    /// SQLite, PostgreSQL and MariaDB, as a widget's refresh asks the engine (its rows, then its custom date labels).
    /// </summary>
    public class DateGroupingTests
    {
        /// <summary>
        /// Each entry is a 19-character date-time, a space and an amount; Fill splits at those
        /// positions, e.g. "2024-01-15 09:10:05 10" becomes ('2024-01-15 09:10:05', 10).
        /// </summary>
        private static readonly string[] Orders =
        {
            "2024-01-15 09:10:05 10", "2024-01-15 09:10:05 20", "2024-02-20 14:30:00 30", "2024-03-06 09:10:05 25",
            "2024-04-11 18:45:30 40", "2024-05-17 14:30:00 35", "2024-08-03 09:00:00 50", "2024-11-05 18:45:30 10",
            "2025-02-14 14:30:00 30", "2025-02-14 14:30:00 50", "2025-04-21 09:10:05 60", "2025-06-05 18:45:30 20",
            "2025-06-05 18:05:00 20", "2025-09-10 09:00:00 40", "2025-12-02 14:30:00 45", "2025-12-02 09:10:05 35"
        };

        [Fact]
        public void DateMenuEntriesAndDisplayModesGroupAsTheyAreNamed()
        {
            foreach (var engine in Engines())
            {
                using (engine)
                {
                    // Q1 sums both years: January to March 2024 gives 10+20+30+25=85 and February
                    // 2025 gives 30+50=80, so 165.
                    Assert.Equal("Q1=165;Q2=175;Q3=90;Q4=90", Rows(engine, DateTimeFormat.Quarter));
                    // Hour 09 collects 10, 20, 25, 50, 60, 40 and 35, which is 240.
                    Assert.Equal("09=240;14=190;18=90", Rows(engine, DateTimeFormat.Hour));
                    Assert.Equal("00=90;05=20;10=150;30=190;45=70", Rows(engine, DateTimeFormat.Minute));
                    Assert.Equal("00=300;05=150;30=70", Rows(engine, DateTimeFormat.Second));
                    Assert.Equal("09:00:00=90;09:10:05=150;14:30:00=190;18:05:00=20;18:45:30=70", Rows(engine, DateTimeFormat.Time));
                    Assert.Equal("Monday=90;Tuesday=120;Wednesday=65;Thursday=80;Friday=115;Saturday=50", Rows(engine, DateTimeFormat.DayOfWeek));
                    Assert.Equal("W03=30;W07=80;W08=30;W10=25;W15=40;W17=60;W20=35;W23=40;W31=50;W37=40;W45=10;W49=80", Rows(engine, DateTimeFormat.WeekOfYear));
                    Assert.StartsWith("2024-W03=30;2024-W08=30;", Rows(engine, DateTimeFormat.WeekYear));
                    // Sixteen orders fall on twelve distinct dates, since four pairs share a day
                    // (January 15 2024, February 14 2025, June 5 2025, December 2 2025).
                    Assert.Equal(12, Rows(engine, DateTimeFormat.ExactDate).Split(';').Length);
                    Assert.StartsWith("15/01/2024=30;20/02/2024=30;", Rows(engine, DateTimeFormat.DayMonthYear));
                    Assert.StartsWith("01/15/2024=30;02/14/2025=80;", Rows(engine, DateTimeFormat.MonthDayYear));

                    // Advanced display options: the mode's format (SetDateTimeFormat) groups, its pattern labels.
                    Assert.Equal("April=100;August=50;December=80;February=110;January=30;June=40;March=25;May=35;November=10;September=40", Rows(engine, DateTimeFormat.MMMM, CustomDateTimeDisplayMode.Month));
                    // Rows keeps the engine's order for YearMonth, so the labels start with the
                    // earliest month.
                    Assert.StartsWith("2024 January=30;2024 February=30;", Rows(engine, DateTimeFormat.YYYYMMMM, CustomDateTimeDisplayMode.YearMonth));
                    Assert.Equal("Q1=165;Q2=175;Q3=90;Q4=90", Rows(engine, DateTimeFormat.Q, CustomDateTimeDisplayMode.QuarterOnly));
                    // Day 02 is December 2 2025, 45+35=80.
                    Assert.Equal("02=80;03=50;05=50;06=25;10=40;11=40;14=80;15=30;17=35;20=30;21=60", Rows(engine, DateTimeFormat.DD, CustomDateTimeDisplayMode.DayOnly));
                    Assert.Equal("09:00:00=90;09:10:05=150;14:30:00=190;18:05:00=20;18:45:30=70", Rows(engine, DateTimeFormat.T, CustomDateTimeDisplayMode.TimeOnly));
                    Assert.Equal(12, Rows(engine, DateTimeFormat.WW, CustomDateTimeDisplayMode.WeekOnly).Split(';').Length);
                }
            }
        }

        /// <summary>
        /// The data design view's Fiscal Year Start (April) and the Advanced display options' fiscal formats
        /// (SetFiscalDateFormat) group the date field by fiscal periods; CY (the flag cleared) by calendar years again.
        /// </summary>
        [Fact]
        public void FiscalYearStartAndFiscalFormatsGroupByFiscalPeriods()
        {
            foreach (var engine in Engines())
            {
                using (engine)
                {
                    // With April as the start, January to March 2024 (85) falls in 2023/24; April
                    // 2024 to March 2025 is 40+35+50+10+30+50=215.
                    Assert.Equal("FY 2023/24=85;FY 2024/25=215;FY 2025/26=220", Rows(engine, DateTimeFormat.Year, fiscal: FiscalFormat.Apr));
                    Assert.Equal("FY 2023/24 Q4=85;FY 2024/25 Q1=75;FY 2024/25 Q2=50;FY 2024/25 Q3=10;FY 2024/25 Q4=80;FY 2025/26 Q1=100;FY 2025/26 Q2=40;FY 2025/26 Q3=80", Rows(engine, DateTimeFormat.Year, fiscal: FiscalFormat.FYQ));
                    // Fiscal halves: April to September holds 40+35+50+60+20+20+40=265, October to
                    // March the other 255.
                    Assert.Equal("H1=265;H2=255", Rows(engine, DateTimeFormat.Year, fiscal: FiscalFormat.FH));
                    Assert.StartsWith("Q1 04 W15=40;Q1 04 W17=60;Q1 05 W20=35;", Rows(engine, DateTimeFormat.Year, fiscal: FiscalFormat.FQMW));
                    // CY keeps FiscalYearStart at April but clears IsFiscalYearStartChanged, and
                    // the sums return to calendar years: 2024 is 220, 2025 is 300.
                    Assert.Equal("2024=220;2025=300", Rows(engine, DateTimeFormat.Year, fiscal: FiscalFormat.CY));
                }
            }
        }

        /// <summary>A row without a date groups as no period (empty), not as "Q", "W00" or "FY /0" (PostgreSQL's CONCAT skips a null).</summary>
        [Fact]
        public void ARowWithoutADateIsInNoPeriod()
        {
            // Adds one row with a null date and amount 5; its group's label is empty, so the
            // flattened string holds an entry =5.
            foreach (var engine in Engines("NULL 5"))
            {
                using (engine)
                {
                    foreach (var format in new[] { DateTimeFormat.Quarter, DateTimeFormat.WeekYear, DateTimeFormat.WeekOfYear })
                    {
                        Assert.Contains("=5", Rows(engine, format).Split(';'));
                    }

                    Assert.Contains("=5", Rows(engine, DateTimeFormat.Year, fiscal: FiscalFormat.FYQ).Split(';'));
                }
            }
        }

        /// <summary>
        /// Groups by the date field and sums Amount through the engine, then returns label=sum
        /// pairs joined by semicolons.
        /// </summary>
        private static string Rows(RelationalEngine engine, DateTimeFormat format, CustomDateTimeDisplayMode mode = CustomDateTimeDisplayMode.None, FiscalFormat fiscal = FiscalFormat.Calendar)
        {
            var date = new SchemaInfo { UniqueColumnName = "OrderDate", ColumnName = "OrderDate", DataType = "DateTime", ColumnType = FieldType.Dimension, DateTimeFormat = format, SortDirection = SortDirection.Ascending };
            date.IsCustomDateApplied = mode != CustomDateTimeDisplayMode.None;
            // Calendar leaves FiscalYearStart null; every other fiscal format sets April, and only
            // CY clears IsFiscalYearStartChanged.
            date.FiscalYearStart = fiscal == FiscalFormat.Calendar ? null : "April";
            date.IsFiscalYearStartChanged = fiscal != FiscalFormat.CY;
            date.FiscalYearFormat = fiscal;
            date.AdvancedDateTimeFormatSettings.ModeType = mode;
            var amount = SalesData.Amount(SummaryType.Sum);
            // The engine's grouped table goes through AdvancedCustomDateFormatValues with the date
            // field, which produces the labels asserted.
            var table = RelationalEngine.AdvancedCustomDateFormatValues(engine.GetDataFromMainSource(new RelationalReport(), new List<SchemaInfo> { date, amount }), new List<SchemaInfo> { date });
            // Sorts ordinally except for YearMonth, DayOfWeek and DayMonthYear, whose constant
            // empty key keeps the engine's order because OrderBy is stable; invariant conversion
            // prints amounts the same in any culture.
            return string.Join(";", table.Rows.Cast<DataRow>().Select(r => r["OrderDate"] + "=" + Convert.ToDouble(r["Amount"], CultureInfo.InvariantCulture)).OrderBy(r => mode == CustomDateTimeDisplayMode.YearMonth || format == DateTimeFormat.DayOfWeek || format == DateTimeFormat.DayMonthYear ? string.Empty : r, StringComparer.Ordinal));
        }

        /// <summary>The orders in a SQLite file, a PostgreSQL and a MariaDB table (the servers of .ci/services).</summary>
        internal static IEnumerable<RelationalEngine> Engines(params string[] more)
        {
            // A new temporary database file per call, so runs don't share SQLite data.
            var file = Path.Combine(Path.GetTempPath(), "dates-" + Guid.NewGuid().ToString("N") + ".db");
            var sqlite = "Data Source=" + file;
            // Disposed right after filling; the engine opens its own connection.
            using (var connection = new Microsoft.Data.Sqlite.SqliteConnection(sqlite))
            {
                Fill(connection, "OrderDate TEXT, Amount REAL", more);
            }

            // Execution pauses here until the caller moves on, so the PostgreSQL table is filled
            // only after the SQLite engine has been used.
            yield return Engine(ConnectionProviderType.SQLite, sqlite);
            // Passes the setting name and a local default connection string.
            var postgres = ServerEngineTests.Setting("DASHBOARD_POSTGRES", "Host=localhost;Username=dashboard;Password=dashboard;Database=dashboard");
            using (var connection = new NpgsqlConnection(postgres))
            {
                // Column names are quoted so PostgreSQL keeps their mixed case instead of folding
                // them to lower case.
                Fill(connection, "\"OrderDate\" TIMESTAMP, \"Amount\" DOUBLE PRECISION", more);
            }

            yield return Engine(ConnectionProviderType.PostgreSQL, postgres);
            var mysql = ServerEngineTests.Setting("DASHBOARD_MYSQL", "Server=localhost;User Id=dashboard;Password=dashboard;Database=dashboard;SslMode=none");
            using (var connection = new MySqlConnection(mysql))
            {
                Fill(connection, "OrderDate DATETIME, Amount DOUBLE", more);
            }

            yield return Engine(ConnectionProviderType.MySql, mysql);
        }

        private static RelationalEngine Engine(ConnectionProviderType provider, string connectionString)
        {
            var engine = SalesData.Engine(provider, connectionString);
            // All three stores use the table dates_orders, which Fill creates.
            engine.TableName = "dates_orders";
            return engine;
        }

        private static void Fill(DbConnection connection, string columns, string[] more)
        {
            connection.Open();
            // PostgreSQL gets the quoted name, matching the quoted column style used for it.
            var table = connection is NpgsqlConnection ? "\"dates_orders\"" : "dates_orders";
            using (var command = connection.CreateCommand())
            {
                // Drops and recreates the table, then inserts every row in one statement; a NULL
                // entry becomes (NULL, amount), the amount being the text after NULL and a space.
                command.CommandText = "DROP TABLE IF EXISTS " + table + "; CREATE TABLE " + table + " (" + columns + "); INSERT INTO " + table + " VALUES "
                    + string.Join(", ", Orders.Concat(more).Select(o => o.StartsWith("NULL") ? "(NULL, " + o.Substring(5) + ")" : "('" + o.Substring(0, 19) + "', " + o.Substring(20) + ")"));
                command.ExecuteNonQuery();
            }
        }
    }
}
