// Stand-in for a HiveServer1 session: one per connection, holding the last executed query's
// result; rows go out as tab-separated text and the schema with Hive type names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace HiveStandIn
{
    internal class HiveServer1Handler : ThriftHive.Iface
    {
        private readonly HiveStore store;
        private HiveResult result = new HiveResult();

        public HiveServer1Handler(HiveStore store)
        {
            this.store = store;
        }

        public void execute(string query)
        {
            try
            {
                result = store.Execute(query);
            }
            catch (Exception ex)
            {
                result = new HiveResult();
                throw new HiveServerException(ex.Message) { SQLState = "42000", ErrorCode = 10000 };
            }
        }

        public string fetchOne()
        {
            return fetchN(1).FirstOrDefault() ?? "";
        }

        public List<string> fetchN(int numRows)
        {
            List<string> rows = result.Rows.Skip(result.Position).Take(numRows).Select(row => ToText(row, result.Types)).ToList();
            result.Position += rows.Count;
            return rows;
        }

        public List<string> fetchAll()
        {
            return fetchN(int.MaxValue);
        }

        public Schema getSchema()
        {
            var schema = new Schema { FieldSchemas = new List<FieldSchema>() };
            for (int i = 0; i < result.Names.Count; i++)
                schema.FieldSchemas.Add(new FieldSchema { Name = result.Names[i], Type = result.Types[i], Comment = "" });
            return schema;
        }

        public Schema getThriftSchema()
        {
            return getSchema();
        }

        public HiveClusterStatus getClusterStatus()
        {
            return new HiveClusterStatus();
        }

        public QueryPlan getQueryPlan()
        {
            return new QueryPlan();
        }

        public void clean()
        {
            result = new HiveResult();
        }

        /// <summary>
        /// Hive's text form of a row: fields joined by tabs, NULL for a missing value, true or false
        /// for a boolean that SQLite holds as 1 or 0.
        /// </summary>
        private static string ToText(object[] row, List<string> types)
        {
            return string.Join("\t", row.Select((value, i) =>
                value is DBNull ? "NULL"
                : value is byte[] ? Encoding.UTF8.GetString((byte[])value)
                : types[i] == "boolean" ? (Convert.ToInt64(value) != 0 ? "true" : "false")
                : Convert.ToString(value, CultureInfo.InvariantCulture)));
        }
    }
}
