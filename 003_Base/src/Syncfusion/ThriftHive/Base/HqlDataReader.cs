/*
 * Reads the rows of an executed Hive query in batches. It works either through the older Thrift
 * Hive client, which returns each row as tab-separated text, or through the HiveServer2 CLI
 * service, which returns typed row sets laid out by column or by row; the connection's server
 * setting picks the path. FetchResult and FetchResultAsEnumerable each return up to FetchSize
 * rows, then read one row ahead through GetNextRow or GetNextRowAsEnumberable. That extra row sets
 * HasRows and becomes the first row of the next batch, so later batches ask the server for one row
 * fewer. Only FetchResult loads column names and type names, on its first batch, into ColumnsName
 * and m_columnType. The look-ahead readers then use these to turn text into numbers, dates or
 * bytes through GetHiveServerColumnType or GetColumnType, and the async methods run the matching
 * sync fetch on the thread pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace Syncfusion.ThriftHive.Base
{
    /// <summary>
    /// The reader only moves forward. HiveServer2 requests always use FETCH_NEXT and the older
    /// client reads with fetchN, so rows already returned are not read again through this object,
    /// and it never executes or closes the statement itself.
    /// </summary>
    public class HqlDataReader
    {
        #region Fields

        /// <summary>
        /// Set only by the HiveServer2 constructor. The HiveServer2 branches of every fetch and
        /// look-ahead method call it together with m_stmtHandle.
        /// </summary>
        private TCLIService.Client m_hiveServe2Client;
        /// <summary>
        /// Identifies the executed statement on the server. It is sent with every FetchResults and
        /// GetResultSetMetadata request made by this reader.
        /// </summary>
        private TOperationHandle m_stmtHandle;
        /// <summary>
        /// Its m_server value picks the protocol branch in each fetch method, so it has to agree
        /// with the constructor that was used; the other client field is left null.
        /// </summary>
        private HqlConnection m_connection;
        /// <summary>
        /// Set only by the older-server constructor; it stays null when the HiveServer2 constructor
        /// was used.
        /// </summary>
        private global::ThriftHive.Client m_client;
        /// <summary>
        /// Becomes true once a look-ahead row has been read. From then on each batch requests one
        /// row fewer and takes the stored look-ahead row as its first row; nothing in this class
        /// sets it back to false.
        /// </summary>
        private bool m_nextRowSet;
        /// <summary>
        /// Type names by column position, filled by FetchResult on its first batch. On the older
        /// server these are lower-case Hive names with parameters cut off (int, decimal); on
        /// HiveServer2 they are enum names such as DECIMAL_TYPE. While the list is empty, the
        /// look-ahead readers leave text values as strings.
        /// </summary>
        private List<string> m_columnType = new List<string>();
        /// <summary>
        /// Rows per batch, counting the look-ahead row carried over from the previous batch. No
        /// range check is made on it.
        /// </summary>
        private int m_fetchSize = 1;
        /// <summary>
        /// Look-ahead row read by FetchResult for its next batch; only index 0 is ever read back.
        /// </summary>
        private HiveResultSet nextRowCollection = new HiveResultSet();
        /// <summary>
        /// Look-ahead row read by FetchResultAsEnumerable for its next batch. It is kept apart from
        /// nextRowCollection, so a batch is only prepended from the buffer filled by the same
        /// method's previous call.
        /// </summary>
        private Collection<HiveRecord> nextRowCollectionAsEnumerable = new Collection<HiveRecord>();
        /// <summary>
        /// True before any fetch. After each batch it is true only if the look-ahead read found a
        /// row.
        /// </summary>
        private bool m_hasRow = true;
        /// <summary>
        /// Column names with any table prefix removed, loaded only by FetchResult. Every record
        /// built here is given this list as its ColumnType, and it stays empty if only
        /// FetchResultAsEnumerable is used.
        /// </summary>
        private List<string> ColumnsName = new List<string>();
        #endregion Fields

        #region Properties

        /// <summary>
        /// With the value 1, after the first batch each call sends no batch request at all, only
        /// the one-row look-ahead request, and returns just the row held from the previous call.
        /// </summary>
        public int FetchSize
        {
            get
            {
                return m_fetchSize;
            }
            set
            {
                m_fetchSize = value;
            }
        }

        /// <summary>
        /// <para>This is used to check the next record set exists</para>
        /// </summary>
        public bool HasRows
        {
            get
            {
                return m_hasRow;
            }
            // Setting it does not change what is fetched; the next batch overwrites it from the
            // look-ahead result.
            set
            {
                m_hasRow = value;
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Used for HiveServer2. The reader only fetches rows and reads metadata through the
        /// handle; it does not run the statement.
        /// </summary>
        internal HqlDataReader(TCLIService.Client Hiveserver2Client, TOperationHandle stmtHandle, HqlConnection connection)
        {
            this.m_hiveServe2Client = Hiveserver2Client;
            this.m_stmtHandle = stmtHandle;
            this.m_connection = connection;
        }

        /// <summary>
        /// Used for the older Hive server, where the client itself holds the current query's
        /// results, so no handle is stored.
        /// </summary>
        internal HqlDataReader(global::ThriftHive.Client Client, HqlConnection connection)
        {
            this.m_client = Client;
            this.m_connection = connection;
        }

        #endregion Constructor

        #region Private Methods

        /// <summary>
        /// Asks the server for one further row as FetchResult's look-ahead. An empty result set
        /// means the query has no more rows. When m_columnType is loaded, values are typed the same
        /// way FetchResult types them.
        /// </summary>
        private HiveResultSet GetNextRow()
        {
            // Scratch list for columnar row sets: records are created while reading the first
            // column and filled in by the later ones.
            BindingList<HiveRecord> collection = new BindingList<HiveRecord>();
            HiveResultSet resultSet = new HiveResultSet();
            resultSet.Columns = ColumnsName;
            // Older server: each row arrives as one string with a tab between fields, so a row
            // with the fields 7 and Ann splits into two strings.
            if (m_connection.m_server == HiveServer.HiveServer)
            {
                foreach (string resultCollection in m_client.fetchN(1))
                {
                    string[] columnCollection = resultCollection.Split('\t');
                    HiveRecord rowCollection = new HiveRecord();
                    rowCollection.ColumnType = ColumnsName;
                    // Typed conversion needs m_columnType, which FetchResult loads. With no types
                    // loaded, the else branch keeps every field as a raw string.
                    if (m_columnType.Count != 0)
                    {
                        for (int k = 0; k < columnCollection.Length; k++)
                        {
                            string columnValue = columnCollection[k];
                            // Field k takes type k by position, so the split fields and the loaded
                            // type names must line up one to one.
                            string columnTypeName = m_columnType[k];
                            GetHiveServerColumnType(rowCollection, columnValue, columnTypeName);
                        }
                        resultSet.Add(rowCollection);
                    }
                    else
                    {
                        // Splits the same text again and adds every field as a string, with no
                        // conversion.
                        string[] Collection = resultCollection.Split('\t');
                        HiveRecord record = new HiveRecord();
                        record.ColumnType = ColumnsName;
                        foreach (string k in Collection)
                        {
                            record.Add(k);
                        }
                        resultSet.Add(record);
                    }
                }
            }
            else
            {
                // HiveServer2: asks for the next single row from the statement's cursor.
                TFetchResultsReq request = new TFetchResultsReq();
                request.OperationHandle = m_stmtHandle;
                request.Orientation = TFetchOrientation.FETCH_NEXT;
                request.MaxRows = 1;
                TRowSet rowSet = m_hiveServe2Client.FetchResults(request).Results;
                // The row set comes back either column-major (Columns) or row-major (Rows), and
                // each layout has its own branch. If neither holds data, nothing is added and the
                // set stays empty.
                if (rowSet.Columns != null && rowSet.Columns.Count != 0)
                {
                    List<TColumn> columns = rowSet.Columns;
                    int columnIndex = 0;
                    // Columnar layout: column 0 creates one record per value, and later columns
                    // append to those records by position. For two columns holding a,b and 1,2,
                    // the records become [a,1] and [b,2].
                    foreach (TColumn comlumns in columns)
                    {
                        // Only string columns go through GetColumnType; every other typed column
                        // adds its values unchanged.
                        if (comlumns.__isset.stringVal)
                        {
                            int rowCollectionCount = 0;
                            if (m_columnType.Count != 0)
                            {
                                foreach (string column in comlumns.StringVal.Values)
                                {
                                    // Here m_columnType holds the HiveServer2 enum names loaded by
                                    // FetchResult, so GetColumnType's cases apply.
                                    string columnTypeName = m_columnType[columnIndex];
                                    object columnValue = GetColumnType(column, columnTypeName);
                                    // The first column decides how many records exist; each later
                                    // column is expected to hold the same number of values.
                                    if (columnIndex == 0)
                                    {
                                        collection.Add(new HiveRecord());
                                    }
                                    HiveRecord rowCollection = collection[rowCollectionCount];
                                    rowCollection.ColumnType = ColumnsName;
                                    rowCollection.ColumnType = ColumnsName;
                                    rowCollection.Add(columnValue);
                                    rowCollectionCount++;
                                }
                            }
                            else
                            {
                                foreach (string column in comlumns.StringVal.Values)
                                {
                                    if (columnIndex == 0)
                                    {
                                        collection.Add(new HiveRecord());
                                    }
                                    HiveRecord rowCollection = collection[rowCollectionCount];
                                    rowCollection.ColumnType = ColumnsName;
                                    rowCollection.ColumnType = ColumnsName;
                                    rowCollection.Add(column);
                                    rowCollectionCount++;
                                }
                            }
                        }
                        else if (comlumns.__isset.doubleVal)
                        {
                            // The remaining typed columns (double, binary, bool, byte, and 16-,
                            // 32- and 64-bit integers) follow the same create-then-append pattern
                            // and store the Thrift value as it is.
                            int rowCollectionCount = 0;
                            foreach (double column in comlumns.DoubleVal.Values)
                            {
                                if (columnIndex == 0)
                                {
                                    collection.Add(new HiveRecord());
                                }
                                HiveRecord rowCollection = collection[rowCollectionCount];
                                rowCollection.ColumnType = ColumnsName;
                                rowCollection.Add(column);
                                rowCollectionCount++;
                            }
                        }
                        else if (comlumns.__isset.binaryVal)
                        {
                            int rowCollectionCount = 0;
                            foreach (byte[] column in comlumns.BinaryVal.Values)
                            {
                                if (columnIndex == 0)
                                {
                                    collection.Add(new HiveRecord());
                                }
                                HiveRecord rowCollection = collection[rowCollectionCount];
                                rowCollection.ColumnType = ColumnsName;
                                rowCollection.Add(column);
                                rowCollectionCount++;
                            }
                        }
                        else if (comlumns.__isset.boolVal)
                        {
                            int rowCollectionCount = 0;
                            foreach (bool column in comlumns.BoolVal.Values)
                            {
                                if (columnIndex == 0)
                                {
                                    collection.Add(new HiveRecord());
                                }
                                HiveRecord rowCollection = collection[rowCollectionCount];
                                rowCollection.ColumnType = ColumnsName;
                                rowCollection.Add(column);
                                rowCollectionCount++;
                            }
                        }
                        else if (comlumns.__isset.byteVal)
                        {
                            int rowCollectionCount = 0;
                            foreach (byte column in comlumns.ByteVal.Values)
                            {
                                if (columnIndex == 0)
                                {
                                    collection.Add(new HiveRecord());
                                }
                                HiveRecord rowCollection = collection[rowCollectionCount];
                                rowCollection.ColumnType = ColumnsName;
                                rowCollection.Add(column);
                                rowCollectionCount++;
                            }
                        }
                        else if (comlumns.__isset.i16Val)
                        {
                            int rowCollectionCount = 0;
                            foreach (short column in comlumns.I16Val.Values)
                            {
                                if (columnIndex == 0)
                                {
                                    collection.Add(new HiveRecord());
                                }
                                HiveRecord rowCollection = collection[rowCollectionCount];
                                rowCollection.ColumnType = ColumnsName;
                                rowCollection.Add(column);
                                rowCollectionCount++;
                            }
                        }
                        else if (comlumns.__isset.i32Val)
                        {
                            int rowCollectionCount = 0;
                            foreach (int column in comlumns.I32Val.Values)
                            {
                                if (columnIndex == 0)
                                {
                                    collection.Add(new HiveRecord());
                                }
                                HiveRecord rowCollection = collection[rowCollectionCount];
                                rowCollection.ColumnType = ColumnsName;
                                rowCollection.Add(column);
                                rowCollectionCount++;
                            }
                        }
                        else if (comlumns.__isset.i64Val)
                        {
                            int rowCollectionCount = 0;
                            foreach (long column in comlumns.I64Val.Values)
                            {
                                if (columnIndex == 0)
                                {
                                    collection.Add(new HiveRecord());
                                }
                                HiveRecord rowCollection = collection[rowCollectionCount];
                                rowCollection.ColumnType = ColumnsName;
                                rowCollection.Add(column);
                                rowCollectionCount++;
                            }
                        }
                        // Advanced once per column whatever its type, so it always equals the
                        // column's position for the type lookup and the first-column check.
                        columnIndex++;
                    }
                    // Copies the assembled records into the result set in the order the first
                    // column created them, then empties the scratch list.
                    foreach (HiveRecord column in collection)
                    {
                        resultSet.Add(column);
                    }
                    collection.Clear();
                }
                else if (rowSet.Rows != null && rowSet.Rows.Count != 0)
                {
                    // Row-major layout: each TRow becomes one record, with one value per ColVals
                    // entry in column order.
                    foreach (TRow rows in rowSet.Rows)
                    {
                        HiveRecord rowCollection = new HiveRecord();
                        rowCollection.ColumnType = ColumnsName;
                        int rowCollectionCount = 0;
                        for (int k = 0; k < rows.ColVals.Count; k++)
                        {
                            TColumnValue columnValue = rows.ColVals[k];
                            // Text values are typed by position k through GetColumnType. This
                            // branch reads m_columnType without checking it, so it relies on
                            // FetchResult having loaded the types first.
                            if (columnValue.__isset.stringVal)
                            {
                                string columnTypeName = m_columnType[k];
                                object column = GetColumnType(columnValue.StringVal.Value, columnTypeName);
                                rowCollection.Add(column);
                            }
                            else if (columnValue.__isset.doubleVal)
                            {
                                rowCollection.Add(columnValue.DoubleVal.Value);
                            }

                            else if (columnValue.__isset.boolVal)
                            {
                                rowCollection.Add(columnValue.BoolVal.Value);
                            }

                            else if (columnValue.__isset.byteVal)
                            {
                                rowCollection.Add(columnValue.ByteVal.Value);
                            }
                            else if (columnValue.__isset.i16Val)
                            {
                                rowCollection.Add(columnValue.I16Val.Value);
                            }

                            else if (columnValue.__isset.i32Val)
                            {
                                rowCollection.Add(columnValue.I32Val.Value);
                            }

                            else if (columnValue.__isset.i64Val)
                            {
                                rowCollection.Add(columnValue.I64Val.Value);
                            }
                            rowCollectionCount++;
                        }
                        resultSet.Add(rowCollection);
                    }
                }
            }
            // An empty set here is what FetchResult reads as the end of the results.
            return resultSet;
        }

        /// <summary>
        /// Converts one tab-separated text field from the older server into a typed value and
        /// appends it to the record. The type names are the ones NormalizeColumnType produced, such
        /// as int or decimal.
        /// </summary>
        private void GetHiveServerColumnType(HiveRecord rowCollection, string columnValue, string columnTypeName)
        {
            // The literal text NULL becomes a null entry only for the numeric, date and boolean
            // types listed. For char, varchar, string and the others, it stays as the four-letter
            // text.
            if (columnValue == "NULL" && new[] { "tinyint", "smallint", "int", "bigint", "float", "double", "decimal", "date", "boolean" }.Contains(columnTypeName))
            {
                rowCollection.Add(null);
                return;
            }
            // The conversions throw on text that does not parse; for example, abc for an int
            // column raises FormatException, and the whole fetch fails with it.
            switch (columnTypeName)
            {
                // The integer conversions use the current culture. Float, double and decimal use
                // the invariant culture, so a dot is always the decimal point: 3.5 gives 3.5 in
                // any locale.
                case "tinyint":
                    rowCollection.Add(Convert.ToByte(columnValue));
                    break;
                case "smallint":
                    rowCollection.Add(Convert.ToInt16(columnValue));
                    break;
                case "int":
                    rowCollection.Add(Convert.ToInt32(columnValue));
                    break;
                case "bigint":
                    rowCollection.Add(Convert.ToInt64(columnValue));
                    break;
                // Float is widened to double, so float and double columns both yield double
                // values.
                case "float":
                    rowCollection.Add(Convert.ToDouble(columnValue, CultureInfo.InvariantCulture));
                    break;
                case "double":
                    rowCollection.Add(Convert.ToDouble(columnValue, CultureInfo.InvariantCulture));
                    break;
                // Invariant parse, so 12.50 becomes the decimal 12.50.
                case "decimal":
                    rowCollection.Add(Convert.ToDecimal(columnValue, CultureInfo.InvariantCulture));
                    break;
                // Char, varchar, timestamp and string keep their text unchanged; timestamps are
                // not parsed into DateTime on this path.
                case "char":
                    rowCollection.Add(columnValue);
                    break;
                case "varchar":
                    rowCollection.Add(columnValue);
                    break;
                case "timestamp":
                    rowCollection.Add(columnValue);
                    break;
                // Parsed with the current culture; a text with no time part gives a DateTime at
                // midnight.
                case "date":
                    rowCollection.Add(Convert.ToDateTime(columnValue));
                    break;
                // Convert.ToBoolean accepts true or false in any letter case; other text, such as
                // 1, throws FormatException.
                case "boolean":
                    rowCollection.Add(Convert.ToBoolean(columnValue));
                    break;
                case "string":
                    rowCollection.Add(columnValue);
                    break;
                // The field text is stored as its UTF-8 bytes, so AB gives the two bytes 0x41 and
                // 0x42.
                case "binary":
                    rowCollection.Add(Encoding.UTF8.GetBytes(columnValue));
                    break;
                // Types not listed, such as array, map or struct after normalization, keep their
                // raw text.
                default:
                    rowCollection.Add(columnValue);
                    break;
            }
        }

        /// <summary>
        /// Reads one look-ahead row for FetchResultAsEnumerable. It decodes like GetNextRow, but
        /// builds records directly in the returned collection and checks that types are loaded
        /// before typing row-major text.
        /// </summary>
        private Collection<HiveRecord> GetNextRowAsEnumberable()
        {
            Collection<HiveRecord> rowCollection = new Collection<HiveRecord>();
            // Older server: one fetchN(1) call; an empty list leaves the returned collection
            // empty.
            if (m_connection.m_server == HiveServer.HiveServer)
            {
                foreach (string resultCollection in m_client.fetchN(1))
                {
                    string[] columnCollection = resultCollection.Split('\t');
                    HiveRecord collection = new HiveRecord();
                    collection.ColumnType = ColumnsName;
                    // Fields are typed only if FetchResult loaded m_columnType earlier; otherwise
                    // each field is kept as a string.
                    if (m_columnType.Count != 0)
                    {
                        for (int k = 0; k < columnCollection.Length; k++)
                        {
                            string columnValue = columnCollection[k];
                            string columnTypeName = m_columnType[k];
                            GetHiveServerColumnType(collection, columnValue, columnTypeName);
                        }
                        rowCollection.Add(collection);
                    }
                    else
                    {
                        string[] Collection = resultCollection.Split('\t');
                        HiveRecord record = new HiveRecord();
                        record.ColumnType = ColumnsName;
                        foreach (string k in Collection)
                        {
                            record.Add(k);
                        }
                        rowCollection.Add(record);
                    }
                }
            }
            else
            {
                // HiveServer2: requests a single next row with FETCH_NEXT.
                TFetchResultsReq request = new TFetchResultsReq();
                request.OperationHandle = m_stmtHandle;
                request.Orientation = TFetchOrientation.FETCH_NEXT;
                request.MaxRows = 1;
                TRowSet rowSet = m_hiveServe2Client.FetchResults(request).Results;
                // Column-major results: records are created on column 0 directly inside the
                // returned collection, so no scratch list or copy step is needed.
                if (rowSet.Columns != null && rowSet.Columns.Count != 0)
                {
                    List<TColumn> columns = rowSet.Columns;
                    int columnIndex = 0;
                    foreach (TColumn comlumns in columns)
                    {
                        if (comlumns.__isset.stringVal)
                        {
                            int rowCollectionCount = 0;
                            // String values are typed only when type names are loaded; the else
                            // branch keeps them as text.
                            if (m_columnType.Count != 0)
                            {
                                foreach (string column in comlumns.StringVal.Values)
                                {
                                    // Looked up by column position, so this needs one loaded type
                                    // name for each returned column.
                                    string columnTypeName = m_columnType[columnIndex];
                                    object columnValue = GetColumnType(column, columnTypeName);
                                    if (columnIndex == 0)
                                    {
                                        rowCollection.Add(new HiveRecord());
                                    }
                                    HiveRecord collection = rowCollection[rowCollectionCount];
                                    collection.ColumnType = ColumnsName;
                                    collection.ColumnType = ColumnsName;
                                    collection.Add(columnValue);
                                    rowCollectionCount++;
                                }
                            }
                            else
                            {
                                foreach (string column in comlumns.StringVal.Values)
                                {
                                    if (columnIndex == 0)
                                    {
                                        rowCollection.Add(new HiveRecord());
                                    }
                                    HiveRecord collection = rowCollection[rowCollectionCount];
                                    collection.ColumnType = ColumnsName;
                                    collection.ColumnType = ColumnsName;
                                    collection.Add(column);
                                    rowCollectionCount++;
                                }
                            }
                        }
                        else if (comlumns.__isset.doubleVal)
                        {
                            // Non-text columns carry their own Thrift type, so their values are
                            // appended without a type lookup.
                            int rowCollectionCount = 0;
                            foreach (double column in comlumns.DoubleVal.Values)
                            {
                                if (columnIndex == 0)
                                {
                                    rowCollection.Add(new HiveRecord());
                                }
                                HiveRecord collection = rowCollection[rowCollectionCount];
                                collection.ColumnType = ColumnsName;
                                collection.Add(column);
                                rowCollectionCount++;
                            }
                        }
                        else if (comlumns.__isset.binaryVal)
                        {
                            int rowCollectionCount = 0;
                            foreach (byte[] column in comlumns.BinaryVal.Values)
                            {
                                if (columnIndex == 0)
                                {
                                    rowCollection.Add(new HiveRecord());
                                }
                                HiveRecord collection = rowCollection[rowCollectionCount];
                                collection.ColumnType = ColumnsName;
                                collection.Add(column);
                                rowCollectionCount++;
                            }
                        }
                        else if (comlumns.__isset.boolVal)
                        {
                            int rowCollectionCount = 0;
                            foreach (bool column in comlumns.BoolVal.Values)
                            {
                                if (columnIndex == 0)
                                {
                                    rowCollection.Add(new HiveRecord());
                                }
                                HiveRecord collection = rowCollection[rowCollectionCount];
                                collection.ColumnType = ColumnsName;
                                collection.Add(column);
                                rowCollectionCount++;
                            }
                        }
                        else if (comlumns.__isset.byteVal)
                        {
                            int rowCollectionCount = 0;
                            foreach (byte column in comlumns.ByteVal.Values)
                            {
                                if (columnIndex == 0)
                                {
                                    rowCollection.Add(new HiveRecord());
                                }
                                HiveRecord collection = rowCollection[rowCollectionCount];
                                collection.ColumnType = ColumnsName;
                                collection.Add(column);
                                rowCollectionCount++;
                            }
                        }
                        else if (comlumns.__isset.i16Val)
                        {
                            int rowCollectionCount = 0;
                            foreach (short column in comlumns.I16Val.Values)
                            {
                                if (columnIndex == 0)
                                {
                                    rowCollection.Add(new HiveRecord());
                                }
                                HiveRecord collection = rowCollection[rowCollectionCount];
                                collection.ColumnType = ColumnsName;
                                collection.Add(column);
                                rowCollectionCount++;
                            }
                        }
                        else if (comlumns.__isset.i32Val)
                        {
                            int rowCollectionCount = 0;
                            foreach (int column in comlumns.I32Val.Values)
                            {
                                if (columnIndex == 0)
                                {
                                    rowCollection.Add(new HiveRecord());
                                }
                                HiveRecord collection = rowCollection[rowCollectionCount];
                                collection.ColumnType = ColumnsName;
                                collection.Add(column);
                                rowCollectionCount++;
                            }
                        }

                        else if (comlumns.__isset.i64Val)
                        {
                            int rowCollectionCount = 0;
                            foreach (long column in comlumns.I64Val.Values)
                            {
                                if (columnIndex == 0)
                                {
                                    rowCollection.Add(new HiveRecord());
                                }
                                HiveRecord collection = rowCollection[rowCollectionCount];
                                collection.ColumnType = ColumnsName;
                                collection.Add(column);
                                rowCollectionCount++;
                            }
                        }
                        // Tracks the column position, which drives both record creation on column
                        // 0 and the type lookup.
                        columnIndex++;
                    }
                }
                else if (rowSet.Rows != null && rowSet.Rows.Count != 0)
                {
                    // Row-major results: one record per TRow, added to the returned collection
                    // after all of its values are read.
                    foreach (TRow rows in rowSet.Rows)
                    {
                        HiveRecord rowCollection1 = new HiveRecord();
                        rowCollection1.ColumnType = ColumnsName;
                        int rowCollectionCount = 0;
                        for (int k = 0; k < rows.ColVals.Count; k++)
                        {
                            TColumnValue columnValue = rows.ColVals[k];
                            if (columnValue.__isset.stringVal)
                            {
                                // When no types are loaded the raw text is kept; otherwise the
                                // text is typed by GetColumnType using the type at position k.
                                object column = m_columnType.Count != 0 ? GetColumnType(columnValue.StringVal.Value, m_columnType[k]) : columnValue.StringVal.Value;
                                rowCollection1.Add(column);
                            }
                            else if (columnValue.__isset.doubleVal)
                            {
                                rowCollection1.Add((columnValue.DoubleVal.Value));
                            }

                            else if (columnValue.__isset.boolVal)
                            {
                                rowCollection1.Add(columnValue.BoolVal.Value);
                            }

                            else if (columnValue.__isset.byteVal)
                            {
                                rowCollection1.Add(columnValue.ByteVal.Value);
                            }
                            else if (columnValue.__isset.i16Val)
                            {
                                rowCollection1.Add(columnValue.I16Val.Value);
                            }

                            else if (columnValue.__isset.i32Val)
                            {
                                rowCollection1.Add(columnValue.I32Val.Value);
                            }

                            else if (columnValue.__isset.i64Val)
                            {
                                rowCollection1.Add(columnValue.I64Val.Value);
                            }
                            rowCollectionCount++;
                        }
                        rowCollection.Add(rowCollection1);
                    }
                }
            }
            // An empty collection tells FetchResultAsEnumerable that no row follows.
            return rowCollection;
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// <para>This method is used to fetch records based on the fetch size as enumerable</para>
        /// </summary>
        public async Task<IEnumerable<HiveRecord>> FetchResultAsEnumerableAsync()
        {
            // Runs the synchronous fetch on a thread-pool thread. If it throws, awaiting Task.Run
            // rethrows that exception before the completion source is read, so the caller sees the
            // original error.
            TaskCompletionSource<IEnumerable<HiveRecord>> tcs = new TaskCompletionSource<IEnumerable<HiveRecord>>();
            await Task.Run(() =>
            {
                IEnumerable<HiveRecord> rowCollection = FetchResultAsEnumerable();
                tcs.SetResult(rowCollection);
            });
            // The completion source is set before the first await returns, so this await completes
            // at once.
            return await tcs.Task;

        }



        /// <summary>
        /// <para>This method is used to fetch records based on the fetch size as enumerable</para>
        /// </summary>
        public IEnumerable<HiveRecord> FetchResultAsEnumerable()
        {

            // This method never loads column names or types, and the rows from its own batch
            // request are not converted: text values stay strings and other Thrift values keep
            // their types.
            Collection<HiveRecord> result = new Collection<HiveRecord>();

            if (m_connection.m_server == HiveServer.HiveServer)
            {
                int rowNumber;
                // After the first batch one row is already held as look-ahead, so the request
                // shrinks by one. With FetchSize 3, the first call asks for 3 rows and each later
                // call asks for 2, while still returning up to 3.
                if (m_nextRowSet)
                {
                    rowNumber = m_fetchSize - 1;
                }
                else
                {
                    rowNumber = m_fetchSize;
                }
                // With FetchSize 1 and a stored look-ahead row, rowNumber is 0 and no batch
                // request is sent; the result is then just the look-ahead row.
                if (rowNumber != 0)
                {
                    // Each returned string is one row, and every tab-separated field is added as
                    // text without type conversion.
                    foreach (string resultCollection in m_client.fetchN(rowNumber))
                    {
                        string[] columnCollection = resultCollection.Split('\t');
                        HiveRecord rowCollection = new HiveRecord();
                        rowCollection.ColumnType = ColumnsName;
                        for (int k = 0; k < columnCollection.Length; k++)
                        {
                            rowCollection.Add(columnCollection[k]);
                        }
                        result.Add(rowCollection);
                    }
                }
            }
            else
            {
                // Records are built here column by column and then copied into result.
                Collection<HiveRecord> collection = new Collection<HiveRecord>();
                TFetchResultsReq request = new TFetchResultsReq();
                request.OperationHandle = m_stmtHandle;
                request.Orientation = TFetchOrientation.FETCH_NEXT;
                int rowNumber;
                if (m_nextRowSet)
                {
                    rowNumber = m_fetchSize - 1;
                }
                else
                {
                    rowNumber = m_fetchSize;
                }
                if (rowNumber != 0)
                {
                    // Repeats the rowNumber rule: one fewer than FetchSize once a look-ahead row
                    // is held.
                    request.MaxRows = m_nextRowSet ? m_fetchSize - 1 : m_fetchSize;
                    TRowSet rowSet = m_hiveServe2Client.FetchResults(request).Results;
                    TGetResultSetMetadataReq req = new TGetResultSetMetadataReq();
                    req.OperationHandle = m_stmtHandle;
                    TGetResultSetMetadataResp resp = m_hiveServe2Client.GetResultSetMetadata(req);
                    // Column-major: column 0 creates the records, later columns fill them by
                    // position, and every value keeps its Thrift type.
                    if (rowSet.Columns != null && rowSet.Columns.Count != 0)
                    {
                        List<TColumn> columns = rowSet.Columns;
                        int columnIndex = 0;
                        foreach (TColumn comlumns in columns)
                        {
                            if (comlumns.__isset.stringVal)
                            {
                                int rowCollectionCount = 0;
                                foreach (string column in comlumns.StringVal.Values)
                                {
                                    if (columnIndex == 0)
                                    {
                                        collection.Add(new HiveRecord());
                                    }
                                    HiveRecord rowCollection = collection[rowCollectionCount];
                                    rowCollection.ColumnType = ColumnsName;
                                    rowCollection.Add(column);
                                    rowCollectionCount++;
                                }
                            }
                            else if (comlumns.__isset.doubleVal)
                            {
                                int rowCollectionCount = 0;
                                foreach (double column in comlumns.DoubleVal.Values)
                                {
                                    if (columnIndex == 0)
                                    {
                                        collection.Add(new HiveRecord());
                                    }
                                    HiveRecord rowCollection = collection[rowCollectionCount];
                                    rowCollection.ColumnType = ColumnsName;
                                    rowCollection.Add(column);
                                    rowCollectionCount++;
                                }
                            }
                            else if (comlumns.__isset.binaryVal)
                            {
                                int rowCollectionCount = 0;
                                foreach (byte[] column in comlumns.BinaryVal.Values)
                                {
                                    if (columnIndex == 0)
                                    {
                                        collection.Add(new HiveRecord());
                                    }
                                    HiveRecord rowCollection = collection[rowCollectionCount];
                                    rowCollection.ColumnType = ColumnsName;
                                    rowCollection.Add(column);
                                    rowCollectionCount++;
                                }
                            }
                            else if (comlumns.__isset.boolVal)
                            {
                                int rowCollectionCount = 0;
                                foreach (bool column in comlumns.BoolVal.Values)
                                {
                                    if (columnIndex == 0)
                                    {
                                        collection.Add(new HiveRecord());
                                    }
                                    HiveRecord rowCollection = collection[rowCollectionCount];
                                    rowCollection.ColumnType = ColumnsName;
                                    rowCollection.Add(column);
                                    rowCollectionCount++;
                                }
                            }
                            else if (comlumns.__isset.byteVal)
                            {
                                int rowCollectionCount = 0;
                                foreach (byte column in comlumns.ByteVal.Values)
                                {
                                    if (columnIndex == 0)
                                    {
                                        collection.Add(new HiveRecord());
                                    }
                                    HiveRecord rowCollection = collection[rowCollectionCount];
                                    rowCollection.ColumnType = ColumnsName;
                                    rowCollection.Add(column);
                                    rowCollectionCount++;
                                }
                            }
                            else if (comlumns.__isset.i16Val)
                            {
                                int rowCollectionCount = 0;
                                foreach (short column in comlumns.I16Val.Values)
                                {
                                    if (columnIndex == 0)
                                    {
                                        collection.Add(new HiveRecord());
                                    }
                                    HiveRecord rowCollection = collection[rowCollectionCount];
                                    rowCollection.ColumnType = ColumnsName;
                                    rowCollection.Add(column);
                                    rowCollectionCount++;
                                }
                            }
                            else if (comlumns.__isset.i32Val)
                            {
                                int rowCollectionCount = 0;
                                foreach (int column in comlumns.I32Val.Values)
                                {
                                    if (columnIndex == 0)
                                    {
                                        collection.Add(new HiveRecord());
                                    }
                                    HiveRecord rowCollection = collection[rowCollectionCount];
                                    rowCollection.ColumnType = ColumnsName;
                                    rowCollection.Add(column);
                                    rowCollectionCount++;
                                }
                            }
                            else if (comlumns.__isset.i64Val)
                            {
                                int rowCollectionCount = 0;
                                foreach (long column in comlumns.I64Val.Values)
                                {
                                    if (columnIndex == 0)
                                    {
                                        collection.Add(new HiveRecord());
                                    }
                                    HiveRecord rowCollection = collection[rowCollectionCount];
                                    rowCollection.ColumnType = ColumnsName;
                                    rowCollection.ColumnType = ColumnsName;
                                    rowCollection.Add(column);
                                    rowCollectionCount++;
                                }
                            }
                            // Moves to the next column position after each column, whatever its
                            // type.
                            columnIndex++;
                        }
                        // Copies the records into result in the order the first column created
                        // them, then clears the scratch list.
                        foreach (HiveRecord column in collection)
                        {
                            result.Add(column);
                        }
                        collection.Clear();
                    }
                    else if (rowSet.Rows != null && rowSet.Rows.Count != 0)
                    {
                        // Row-major: each TRow becomes one record, with text values kept as
                        // strings and other values as their Thrift type.
                        foreach (TRow rows in rowSet.Rows)
                        {
                            HiveRecord rowCollection = new HiveRecord();
                            rowCollection.ColumnType = ColumnsName;
                            int rowCollectionCount = 0;
                            foreach (TColumnValue columnValue in rows.ColVals)
                            {
                                if (columnValue.__isset.stringVal)
                                {
                                    rowCollection.Add(columnValue.StringVal.Value);
                                }
                                else if (columnValue.__isset.doubleVal)
                                {
                                    rowCollection.Add(columnValue.DoubleVal.Value);
                                }

                                else if (columnValue.__isset.boolVal)
                                {
                                    rowCollection.Add(columnValue.BoolVal.Value);
                                }

                                else if (columnValue.__isset.byteVal)
                                {
                                    rowCollection.Add(columnValue.ByteVal.Value);
                                }
                                else if (columnValue.__isset.i16Val)
                                {
                                    rowCollection.Add(columnValue.I16Val.Value);
                                }

                                else if (columnValue.__isset.i32Val)
                                {
                                    rowCollection.Add(columnValue.I32Val.Value);
                                }

                                else if (columnValue.__isset.i64Val)
                                {
                                    rowCollection.Add(columnValue.I64Val.Value);
                                }
                                rowCollectionCount++;
                            }
                            result.Add(rowCollection);
                        }
                    }
                }
            }
            // Puts the previous call's look-ahead row ahead of the newly fetched rows, so rows
            // come back in server order. With FetchSize 3 and seven rows: call one returns 1 to 3
            // and holds 4; call two fetches 5 and 6, returns 4 to 6 and holds 7; call three
            // fetches nothing new and returns 7.
            if (m_nextRowSet)
            {
                result.Insert(0, nextRowCollectionAsEnumerable[0]);
            }
            // Reads one row ahead. That row decides HasRows and becomes the first row of the next
            // batch.
            nextRowCollectionAsEnumerable = GetNextRowAsEnumberable();
            // No look-ahead row means the results are used up, so HasRows turns false.
            if (nextRowCollectionAsEnumerable.Count == 0)
            {
                m_hasRow = false;
            }
            else
            {
                m_nextRowSet = true;
                m_hasRow = true;
            }

            // Returns the already filled collection typed as IEnumerable; enumerating it sends no
            // server requests.
            return result.AsEnumerable();
        }

        /// <summary>
        /// <para>This method is used to fetch records based on the fetch size</para>
        /// </summary>
        public async Task<HiveResultSet> FetchResultAsync()
        {
            // The same thread-pool wrapper as FetchResultAsEnumerableAsync, here over FetchResult;
            // an exception from FetchResult surfaces through the first await.
            TaskCompletionSource<HiveResultSet> tcs = new TaskCompletionSource<HiveResultSet>();
            await Task.Run(() =>
            {
                HiveResultSet rowCollection = FetchResult();
                tcs.SetResult(rowCollection);
            });
            return await tcs .Task;
        }

        /// <summary>
        /// <para>This method is used to fetch records based on the fetch size</para>
        /// </summary>
        public HiveResultSet FetchResult()
        {
            // Returns up to FetchSize rows with typed values. On its first batch it also loads the
            // column names and type names, which every later batch and look-ahead read reuse.
            HiveResultSet result = new HiveResultSet();
            if (m_connection.m_server == HiveServer.HiveServer)
            {
                int rowNumber;
                if (m_nextRowSet)
                {
                    rowNumber = m_fetchSize - 1;
                }
                else
                {
                    rowNumber = m_fetchSize;
                }
                // Once names are loaded, the result set reuses them instead of asking for the
                // schema again.
                if (ColumnsName.Count != 0)
                {
                    result.Columns = ColumnsName;
                }
                // rowNumber is 0 only when FetchSize is 1 and a look-ahead row is held; then no
                // rows and no schema are requested in this call.
                if (rowNumber != 0)
                {
                    // Rows are fetched before the schema, and getSchema is called only while
                    // ColumnsName is still empty, which is the first batch.
                    List<string> resultCollection = m_client.fetchN(rowNumber);
                    if (ColumnsName.Count == 0)
                    {
                        // Schema fields come in column order, so each name and normalized type
                        // lines up by index with the tab-separated fields of every row.
                        Schema schema = m_client.getSchema();
                        if (schema.FieldSchemas != null)
                        {
                            foreach (FieldSchema fieldSchema in schema.FieldSchemas)
                            {
                                string columnName = fieldSchema.Name;
                                string columnTypeName = fieldSchema.Type;
                                // Cuts off parameters so that decimal(10,2) matches the decimal
                                // case in GetHiveServerColumnType.
                                columnTypeName = NormalizeColumnType(columnTypeName);
                                m_columnType.Add(columnTypeName);
                                // A qualified name loses its prefix, so emp.name becomes name.
                                string[] columnNames = fieldSchema.Name.Split('.');
                                if (columnNames.Length > 1)
                                {
                                    columnName = columnNames[1];
                                }
                                result.Columns.Add(columnName);
                                // ColumnsName is assigned the result's list, so the names persist
                                // across calls and the next batch skips the schema request.
                                ColumnsName = result.Columns;
                            }
                        }
                    }

                    foreach (string resultRow in resultCollection)
                    {
                        string[] delimiter = new string[] { "\t" };
                        // Splits on every tab and keeps empty fields, so an empty last value still
                        // counts as a field in the column-count check below.
                        string[] rowCollection = resultRow.Split(delimiter, StringSplitOptions.None);
                        HiveRecord rowcollection = new HiveRecord();
                        rowcollection.ColumnType = ColumnsName;
                        if (rowCollection.Length != ColumnsName.Count)
                        {
                            // A row whose field count differs from the column count fails the
                            // whole batch; for example, a text value containing a tab yields one
                            // field too many.
                            throw new HqlException("Data manipulation error");
                        }
                        // Each field is converted by the type at the same position;
                        // GetHiveServerColumnType holds the null and parsing rules.
                        for (int k = 0; k < rowCollection.Length; k++)
                        {
                            string columnValue = rowCollection[k];
                            string columnTypeName = m_columnType[k];
                            GetHiveServerColumnType(rowcollection, columnValue, columnTypeName);
                        }
                        result.Add(rowcollection);
                    }
                }
            }
            else
            {
                // Scratch list for column-major assembly; it is copied into result and then
                // cleared.
                BindingList<HiveRecord> collection = new BindingList<HiveRecord>();
                TFetchResultsReq request = new TFetchResultsReq();
                request.OperationHandle = m_stmtHandle;
                request.Orientation = TFetchOrientation.FETCH_NEXT;
                int rowNumber;
                if (m_nextRowSet)
                {
                    rowNumber = m_fetchSize - 1;
                }
                else
                {
                    rowNumber = m_fetchSize;
                }
                if (ColumnsName.Count != 0)
                {
                    result.Columns = ColumnsName;
                }
                if (rowNumber != 0)
                {
                    // The same count as rowNumber: one fewer than FetchSize once a look-ahead row
                    // is held.
                    request.MaxRows = m_nextRowSet ? m_fetchSize - 1 : m_fetchSize;
                    TRowSet rowSet = m_hiveServe2Client.FetchResults(request).Results;
                    TGetResultSetMetadataReq req = new TGetResultSetMetadataReq();
                    req.OperationHandle = m_stmtHandle;
                    // Metadata is requested on each batch but read only while the column names are
                    // still empty.
                    TGetResultSetMetadataResp resp = m_hiveServe2Client.GetResultSetMetadata(req);
                    if (ColumnsName.Count == 0)
                    {
                        // Each column description gives a name and, when it has type entries, the
                        // enum name of its first entry's primitive type.
                        foreach (TColumnDesc columns in resp.Schema.Columns)
                        {
                            string columnName = columns.ColumnName;
                            if (columns.TypeDesc.Types.Count > 0)
                            {
                                // ToString on the enum value gives names such as STRING_TYPE or
                                // DECIMAL_TYPE, the exact strings GetColumnType switches on.
                                string columnTypeName = columns.TypeDesc.Types[0].PrimitiveEntry.Type.ToString();
                                m_columnType.Add(columnTypeName);
                            }
                            // As on the older server, a qualified name such as t.col is cut to
                            // col.
                            string[] columnNames = columns.ColumnName.Split('.');
                            if (columnNames.Length > 1)
                            {
                                columnName = columnNames[1];
                            }
                            result.Columns.Add(columnName);
                            ColumnsName = result.Columns;
                        }
                    }
                    // In column-major results only text columns are typed; every other column
                    // keeps its Thrift value type.
                    if (rowSet.Columns != null && rowSet.Columns.Count != 0)
                    {
                        List<TColumn> columns = rowSet.Columns;
                        int columnIndex = 0;
                        foreach (TColumn comlumns in columns)
                        {
                            if (comlumns.__isset.stringVal)
                            {
                                int rowCollectionCount = 0;
                                foreach (string column in comlumns.StringVal.Values)
                                {
                                    // Uses the types loaded just above, so even the first batch
                                    // returns typed values.
                                    string columnTypeName = m_columnType[columnIndex];
                                    object columnValue = GetColumnType(column, columnTypeName);
                                    // Records are created while reading column 0 and filled by
                                    // position afterwards; with three rows, the first column
                                    // creates three records and each later column adds one value
                                    // to each.
                                    if (columnIndex == 0)
                                    {
                                        collection.Add(new HiveRecord());
                                    }
                                    HiveRecord rowCollection = collection[rowCollectionCount];
                                    rowCollection.ColumnType = ColumnsName;
                                    rowCollection.Add(columnValue);
                                    rowCollectionCount++;
                                }
                            }
                            else if (comlumns.__isset.doubleVal)
                            {
                                int rowCollectionCount = 0;
                                foreach (double column in comlumns.DoubleVal.Values)
                                {
                                    if (columnIndex == 0)
                                    {
                                        collection.Add(new HiveRecord());
                                    }
                                    HiveRecord rowCollection = collection[rowCollectionCount];
                                    rowCollection.ColumnType = ColumnsName;
                                    rowCollection.Add(column);
                                    rowCollectionCount++;
                                }
                            }
                            else if (comlumns.__isset.binaryVal)
                            {
                                int rowCollectionCount = 0;
                                foreach (byte[] column in comlumns.BinaryVal.Values)
                                {
                                    if (columnIndex == 0)
                                    {
                                        collection.Add(new HiveRecord());
                                    }
                                    HiveRecord rowCollection = collection[rowCollectionCount];
                                    rowCollection.ColumnType = ColumnsName;
                                    rowCollection.Add(column);
                                    rowCollectionCount++;
                                }
                            }
                            else if (comlumns.__isset.boolVal)
                            {
                                int rowCollectionCount = 0;
                                foreach (bool column in comlumns.BoolVal.Values)
                                {
                                    if (columnIndex == 0)
                                    {
                                        collection.Add(new HiveRecord());
                                    }
                                    HiveRecord rowCollection = collection[rowCollectionCount];
                                    rowCollection.ColumnType = ColumnsName;
                                    rowCollection.Add(column);
                                    rowCollectionCount++;
                                }
                            }
                            else if (comlumns.__isset.byteVal)
                            {
                                int rowCollectionCount = 0;
                                foreach (byte column in comlumns.ByteVal.Values)
                                {
                                    if (columnIndex == 0)
                                    {
                                        collection.Add(new HiveRecord());
                                    }
                                    HiveRecord rowCollection = collection[rowCollectionCount];
                                    rowCollection.ColumnType = ColumnsName;
                                    rowCollection.Add(column);
                                    rowCollectionCount++;
                                }
                            }
                            else if (comlumns.__isset.i16Val)
                            {
                                int rowCollectionCount = 0;
                                foreach (short column in comlumns.I16Val.Values)
                                {
                                    if (columnIndex == 0)
                                    {
                                        collection.Add(new HiveRecord());
                                    }
                                    HiveRecord rowCollection = collection[rowCollectionCount];
                                    rowCollection.ColumnType = ColumnsName;
                                    rowCollection.Add(column);
                                    rowCollectionCount++;
                                }
                            }
                            else if (comlumns.__isset.i32Val)
                            {
                                int rowCollectionCount = 0;
                                foreach (int column in comlumns.I32Val.Values)
                                {
                                    if (columnIndex == 0)
                                    {
                                        collection.Add(new HiveRecord());

                                    }
                                    HiveRecord rowCollection = collection[rowCollectionCount];
                                    rowCollection.ColumnType = ColumnsName;
                                    rowCollection.Add(column);
                                    rowCollectionCount++;
                                }
                            }
                            else if (comlumns.__isset.i64Val)
                            {
                                int rowCollectionCount = 0;
                                foreach (long column in comlumns.I64Val.Values)
                                {
                                    if (columnIndex == 0)
                                    {
                                        collection.Add(new HiveRecord());
                                    }
                                    HiveRecord rowCollection = collection[rowCollectionCount];
                                    rowCollection.ColumnType = ColumnsName;
                                    rowCollection.Add(column);
                                    rowCollectionCount++;
                                }
                            }
                            // Column position, used for the type lookup and the first-column
                            // check.
                            columnIndex++;
                        }

                        // Copies the assembled records into result in row order.
                        foreach (HiveRecord column in collection)
                        {
                            result.Add(column);
                        }
                        collection.Clear();
                    }
                    else if (rowSet.Rows != null && rowSet.Rows.Count != 0)
                    {
                        // Row-major results: one record per TRow, with text values typed by their
                        // position.
                        foreach (TRow rows in rowSet.Rows)
                        {
                            HiveRecord rowCollection = new HiveRecord();
                            int rowCollectionCount = 0;
                            for (int k = 0; k < rows.ColVals.Count; k++)
                            {
                                TColumnValue columnValue = rows.ColVals[k];
                                if (columnValue.__isset.stringVal)
                                {
                                    // Type k comes from the metadata loaded on the first batch.
                                    string columnTypeName = m_columnType[k];
                                    object column = GetColumnType(columnValue.StringVal.Value, columnTypeName);
                                    rowCollection.Add(column);
                                }
                                else if (columnValue.__isset.doubleVal)
                                {

                                    rowCollection.Add(columnValue.DoubleVal.Value);
                                }

                                else if (columnValue.__isset.boolVal)
                                {
                                    rowCollection.Add(columnValue.BoolVal.Value);
                                }

                                else if (columnValue.__isset.byteVal)
                                {
                                    rowCollection.Add(columnValue.ByteVal.Value);
                                }
                                else if (columnValue.__isset.i16Val)
                                {
                                    rowCollection.Add(columnValue.I16Val.Value);
                                }

                                else if (columnValue.__isset.i32Val)
                                {
                                    rowCollection.Add(columnValue.I32Val.Value);
                                }

                                else if (columnValue.__isset.i64Val)
                                {
                                    rowCollection.Add(columnValue.I64Val.Value);
                                }
                                rowCollectionCount++;
                            }
                            result.Add(rowCollection);
                        }
                    }
                }
            }
            // Prepends the look-ahead row that GetNextRow read in the previous call, so the batch
            // holds FetchSize rows when enough remain.
            if (m_nextRowSet)
            {
                result.Insert(0, nextRowCollection[0]);
            }
            // GetNextRow uses the names and types loaded above, so the look-ahead row is typed
            // like the rest of the batch.
            nextRowCollection = GetNextRow();
            // An empty look-ahead ends the results and HasRows becomes false; otherwise the held
            // row marks that one more batch has data.
            if (nextRowCollection.Count == 0)
            {
                m_hasRow = false;
            }
            else
            {
                m_nextRowSet = true;
                m_hasRow = true;
            }

            return result;
        }

        /// <summary>
        /// Turns one HiveServer2 text value into a typed value by its enum type name; unknown names
        /// and the string-like types keep the text. Parse failures never throw here: decimals fall
        /// back to 0 and unparsable dates become an empty string.
        /// </summary>
        private object GetColumnType(string columnValue, string columnName)
        {
            object objectValue = columnValue;
            switch (columnName)
            {
                case "DECIMAL_TYPE":
                    decimal result;
                    // The TryParse result is ignored, so text that fails to parse leaves result at
                    // 0. NumberStyles.Number accepts a sign and group separators, so 1,234.50
                    // gives 1234.50.
                    decimal.TryParse(columnValue, NumberStyles.Number, CultureInfo.InvariantCulture, out result);
                    objectValue = result;
                    break;
                case "STRING_TYPE":
                    objectValue = columnValue;
                    break;
                case "CHAR_TYPE":
                    char value;
                    // This yields a char only for a one-character value. Otherwise the string is
                    // kept.
                    objectValue = char.TryParse(columnValue, out value) ? (object)value : columnValue;
                    break;
                case "VARCHAR_TYPE":
                    objectValue = columnValue;
                    break;
                case "TIMESTAMP_TYPE":
                    // DateTime.TryParse uses the current culture and leaves DateTime.MinValue when
                    // it fails.
                    DateTime timestamp = DateTime.MinValue;
                    DateTime.TryParse(columnValue, out timestamp);
                    // Detects DateTime.MinValue through its short date text in three formats. Such
                    // values, including failed parses, are returned as an empty string rather than
                    // a DateTime.
                    if (timestamp.ToShortDateString().Contains("1/1/0001") || timestamp.ToShortDateString().Contains("01-01-0001") || timestamp.ToShortDateString().Contains("01/01/0001"))
                    {
                        objectValue = "";
                    }
                    else
                    {
                        objectValue = timestamp;
                    }
                    break;
                case "ARRAY_TYPE":
                    // LINQ ToArray on the string returns its characters as a char array, so [1,2]
                    // becomes five chars.
                    objectValue = columnValue.ToArray();
                    break;
                case "MAP_TYPE":
                    // The raw map text is kept as a string.
                    objectValue = columnValue;
                    break;
                // Struct and union text is kept as it is, like maps.
                case "STRUCT_TYPE":
                    objectValue = columnValue;
                    break;
                case "UNION_TYPE":
                    objectValue = columnValue;
                    break;
                case "DATE_TYPE":
                    // Same rule as timestamps: a parsed date is returned as a DateTime, while
                    // MinValue or a failed parse becomes an empty string.
                    DateTime date = DateTime.MinValue;
                    DateTime.TryParse(columnValue, out date);
                    if (date.ToShortDateString().Contains("1/1/0001") || date.ToShortDateString().Contains("01-01-0001") || date.ToShortDateString().Contains("01/01/0001"))
                    {
                        objectValue = "";
                    }
                    else
                    {
                        objectValue = date;
                    }
                    break;
                default:
                    objectValue = columnValue;
                    break;
            }
            return objectValue;
        }

        /// <summary>
        /// Drops everything from the first '(' and then from the first '&lt;', so decimal(10,2)
        /// gives decimal and array&lt;int&gt; gives array. For struct&lt;a:decimal(5,2)&gt;, the
        /// '(' cut leaves struct&lt;a:decimal, and the '&lt;' cut then leaves struct.
        /// </summary>
        private string NormalizeColumnType(string columnType)
        {
            foreach (char a in new char[] { '(', '<' })
            {
                int index = columnType.IndexOf(a);
                if (index != -1)
                {
                    // Removes from the found index to the end; a name without either character
                    // comes back unchanged.
                    columnType = columnType.Remove(index, columnType.Length - index);
                }
            }
            return columnType;
        }

        #endregion Public Methods


    }
}
