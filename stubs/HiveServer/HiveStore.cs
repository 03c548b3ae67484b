// Stand-in for a Hive server's query engine: runs HQL on an embedded SQLite database and hands
// back each result with its column names and Hive type names.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace HiveStandIn
{
    internal class HiveResult
    {
        public List<string> Names = new List<string>();
        public List<string> Types = new List<string>();
        public List<object[]> Rows = new List<object[]>();
        public int Position;
    }

    internal class HiveStore : IDisposable
    {
        private readonly SqliteConnection connection;

        public HiveStore(string database)
        {
            connection = new SqliteConnection("Data Source=" + database);
            connection.Open();
        }

        /// <summary>
        /// Runs one statement; a failure throws SqliteException with SQLite's message.
        /// </summary>
        public HiveResult Execute(string hql)
        {
            lock (connection)
            {
                using (SqliteCommand command = ToSqlite(hql))
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    var result = new HiveResult();
                    // The reader has already stepped to the first row, so a column with no
                    // declared type is named by the storage class of its first value; SQLite
                    // names a NULL there BLOB, which Hive calls void.
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        result.Names.Add(reader.GetName(i));
                        result.Types.Add(HiveType(reader.GetDataTypeName(i)));
                    }
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        result.Rows.Add(row);
                    }
                    for (int i = 0; i < result.Types.Count; i++)
                    {
                        if (result.Types[i] == "binary" && (result.Rows.Count == 0 || result.Rows[0][i] is DBNull))
                            result.Types[i] = "void";
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// SQLite takes most HQL as it is; the Hive statements it lacks are put in SQLite's terms.
        /// </summary>
        private SqliteCommand ToSqlite(string hql)
        {
            SqliteCommand command = connection.CreateCommand();
            string query = hql.Trim().TrimEnd(';').Trim();
            // A name is a word or an identifier in back quotes (a back quote in it doubled).
            const string name = @"(\w+|`(?:[^`]|``)+`)";
            Match describe = Regex.Match(query, @"^desc(ribe)?\s+(?:" + name + @"\.)?" + name + "$", RegexOptions.IgnoreCase);
            Match showTables = Regex.Match(query, @"^show\s+tables(?:\s+(?:in|from)\s+" + name + ")?$", RegexOptions.IgnoreCase);
            if (Regex.IsMatch(query, @"^show\s+databases$", RegexOptions.IgnoreCase))
                query = "SELECT name AS database_name FROM pragma_database_list";
            else if (showTables.Success)
                query = "SELECT name AS tab_name FROM \"" + (showTables.Groups[1].Success ? Unquote(showTables.Groups[1].Value).Replace("\"", "\"\"") : "main")
                    + "\".sqlite_master WHERE type = 'table' ORDER BY name";
            else if (describe.Success)
            {
                query = "SELECT name AS col_name, type AS data_type, '' AS comment FROM pragma_table_info(@table, @database)";
                command.Parameters.AddWithValue("@table", Unquote(describe.Groups[3].Value));
                command.Parameters.AddWithValue("@database", describe.Groups[2].Success ? (object)Unquote(describe.Groups[2].Value) : DBNull.Value);
            }
            else
                query = Regex.Replace(query, @"^insert\s+(into|overwrite)\s+table\s+", "INSERT INTO ", RegexOptions.IgnoreCase);
            command.CommandText = query;
            return command;
        }

        /// <summary>The name without its back quotes.</summary>
        private static string Unquote(string name)
        {
            return name.StartsWith("`") ? name.Substring(1, name.Length - 2).Replace("``", "`") : name;
        }

        /// <summary>
        /// The Hive type name of a column type: "varchar(20)" gives "varchar", SQLite's storage
        /// class names give Hive's.
        /// </summary>
        private static string HiveType(string declared)
        {
            string type = Regex.Replace(declared, @"[(<].*$", "").Trim().ToLowerInvariant();
            switch (type)
            {
                case "integer": return "int";
                case "text": return "string";
                case "real": return "double";
                case "blob": return "binary";
                default: return type;
            }
        }

        public void Dispose()
        {
            connection.Dispose();
        }
    }
}
