namespace DashboardApplication.DataConnection.ViewModel
{
    using System.Collections.Generic;
    using System.Linq;
    using Syncfusion.Dashboard.Base.Data;
    using Syncfusion.Dashboard.Base.DataExtracter;
    using Syncfusion.Dashboard.Base.Engine;

    /// <summary>
    /// The extraction of a data source read through an ODBC driver: its tables copied into a
    /// SQLite file, which its engine reads from afterwards (extract mode).
    /// </summary>
    public class ExtractionSelectionWindowViewModel
    {
        /// <summary>
        /// Copies the tables of the report's grid (every table of the data source when the grid
        /// names none of them) from the server into the SQLite file of the internal connection
        /// string, and switches the engine to read them there.
        /// </summary>
        /// <param name="internalConnectionString">Connection string of the SQLite file the extract is written to.</param>
        /// <param name="dataEngine">The engine of the data source; it is switched to extract mode.</param>
        /// <param name="reportName">Name of the report the extract is made for.</param>
        /// <param name="gridSchemaInfo">The tables and columns of the report's grid.</param>
        /// <param name="isSwitchedMessageDisplayed">Set when the extraction has told the user of its outcome itself.</param>
        /// <returns>The engine reading the extract, or null when the data source has no table to extract.</returns>
        internal static RelationalEngine CreateExtractReport(string internalConnectionString, RelationalEngine dataEngine, string reportName, IEnumerable<SchemaInfo> gridSchemaInfo, ref bool isSwitchedMessageDisplayed)
        {
            if (dataEngine == null || dataEngine.OriginalSchemaInfoCollection == null)
            {
                return null;
            }

            List<SchemaInfo> tables = dataEngine.OriginalSchemaInfoCollection.Where(table => !table.IsExpression).ToList();
            List<SchemaInfo> gridSchemas = gridSchemaInfo == null ? new List<SchemaInfo>() : gridSchemaInfo.ToList();
            List<SchemaInfo> gridTables = tables.Where(table => gridSchemas.Any(schema => schema.Key == table.Key || schema.ParentKey == table.Key || schema.TableName == table.ColumnName)).ToList();
            if (gridTables.Count > 0)
            {
                tables = gridTables;
            }

            if (tables.Count == 0)
            {
                return null;
            }

            tables.ForEach(table => DataExtractEngine.MoveDataFromOdbcAnsiSqlToSqlite(table, dataEngine.ConnectionString, internalConnectionString));

            dataEngine.ServerModeDataProvider = null;
            dataEngine.IsExtractMode = true;
            dataEngine.InternalConnectionString = internalConnectionString;
            return dataEngine;
        }
    }
}
