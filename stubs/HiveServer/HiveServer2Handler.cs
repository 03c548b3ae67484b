// Stand-in for a HiveServer2 connection: opens sessions, runs statements on the store and pages
// their rows out column-major (protocol V6 and later) or row-major (older clients), with a schema
// of Thrift type ids.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace HiveStandIn
{
    internal class HiveServer2Handler : TCLIService.Iface
    {
        private readonly HiveStore store;
        private readonly Dictionary<string, HiveResult> operations = new Dictionary<string, HiveResult>();
        private readonly HashSet<string> sessions = new HashSet<string>();
        private TProtocolVersion protocol;

        public HiveServer2Handler(HiveStore store)
        {
            this.store = store;
        }

        public TOpenSessionResp OpenSession(TOpenSessionReq req)
        {
            // The negotiated protocol is kept for the whole connection, so a later OpenSession on
            // the same connection changes the page format for sessions opened before it, whereas
            // HiveServer2 keeps a protocol version per session.
            protocol = req.Client_protocol < TProtocolVersion.HIVE_CLI_SERVICE_PROTOCOL_V7 ? req.Client_protocol : TProtocolVersion.HIVE_CLI_SERVICE_PROTOCOL_V7;
            THandleIdentifier id = NewHandle();
            sessions.Add(Key(id));
            return new TOpenSessionResp { Status = Success(), ServerProtocolVersion = protocol, SessionHandle = new TSessionHandle { SessionId = id } };
        }

        public TCloseSessionResp CloseSession(TCloseSessionReq req)
        {
            // Closing a session here leaves the results of its operations in place and still
            // fetchable, unlike HiveServer2, which closes a session's operations with it.
            bool known = req.SessionHandle != null && sessions.Remove(Key(req.SessionHandle.SessionId));
            return new TCloseSessionResp { Status = known ? Success() : Error(TStatusCode.INVALID_HANDLE_STATUS, "Invalid SessionHandle") };
        }

        public TExecuteStatementResp ExecuteStatement(TExecuteStatementReq req)
        {
            if (req.SessionHandle == null || !sessions.Contains(Key(req.SessionHandle.SessionId)))
                return new TExecuteStatementResp { Status = Error(TStatusCode.INVALID_HANDLE_STATUS, "Invalid SessionHandle") };
            HiveResult result;
            try
            {
                result = store.Execute(req.Statement);
            }
            catch (Exception ex)
            {
                return new TExecuteStatementResp { Status = Error(TStatusCode.ERROR_STATUS, "Error while compiling statement: " + ex.Message) };
            }
            THandleIdentifier id = NewHandle();
            operations[Key(id)] = result;
            var handle = new TOperationHandle { OperationId = id, OperationType = TOperationType.EXECUTE_STATEMENT, HasResultSet = result.Names.Count > 0 };
            return new TExecuteStatementResp { Status = Success(), OperationHandle = handle };
        }

        public TGetResultSetMetadataResp GetResultSetMetadata(TGetResultSetMetadataReq req)
        {
            HiveResult result;
            if (!TryGetOperation(req.OperationHandle, out result))
                return new TGetResultSetMetadataResp { Status = Error(TStatusCode.INVALID_HANDLE_STATUS, "Invalid OperationHandle") };
            var schema = new TTableSchema();
            for (int i = 0; i < result.Names.Count; i++)
            {
                var type = new TTypeDesc();
                type.Types.Add(new TTypeEntry { PrimitiveEntry = new TPrimitiveTypeEntry { Type = TypeId(result.Types[i]) } });
                schema.Columns.Add(new TColumnDesc { ColumnName = result.Names[i], TypeDesc = type, Position = i + 1 });
            }
            return new TGetResultSetMetadataResp { Status = Success(), Schema = schema };
        }

        public TFetchResultsResp FetchResults(TFetchResultsReq req)
        {
            HiveResult result;
            if (!TryGetOperation(req.OperationHandle, out result))
                return new TFetchResultsResp { Status = Error(TStatusCode.INVALID_HANDLE_STATUS, "Invalid OperationHandle") };
            // Any orientation other than FETCH_FIRST reads on from the current position, as
            // FETCH_NEXT would; HiveServer2 accepts only FETCH_NEXT and FETCH_FIRST and rejects
            // the others with an error.
            if (req.Orientation == TFetchOrientation.FETCH_FIRST)
                result.Position = 0;
            var rowSet = new TRowSet { StartRowOffset = result.Position };
            List<object[]> rows = result.Rows.Skip(result.Position).Take((int)Math.Min(req.MaxRows, int.MaxValue)).ToList();
            result.Position += rows.Count;
            if (protocol >= TProtocolVersion.HIVE_CLI_SERVICE_PROTOCOL_V6)
            {
                rowSet.Columns = new List<TColumn>();
                for (int i = 0; i < result.Names.Count; i++)
                    rowSet.Columns.Add(Column(TypeId(result.Types[i]), rows.Select(r => r[i]).ToList()));
            }
            else
            {
                foreach (object[] row in rows)
                    rowSet.Rows.Add(new TRow { ColVals = row.Select((v, i) => Value(TypeId(result.Types[i]), v)).ToList() });
            }
            // HasMoreRows is true here while unread rows remain, whereas HiveServer2 reports
            // false, so clients keep fetching until a page comes back empty.
            return new TFetchResultsResp { Status = Success(), HasMoreRows = result.Position < result.Rows.Count, Results = rowSet };
        }

        private bool TryGetOperation(TOperationHandle handle, out HiveResult result)
        {
            result = null;
            return handle != null && operations.TryGetValue(Key(handle.OperationId), out result);
        }

        private static TTypeId TypeId(string hiveType)
        {
            switch (hiveType)
            {
                case "boolean": return TTypeId.BOOLEAN_TYPE;
                case "tinyint": return TTypeId.TINYINT_TYPE;
                case "smallint": return TTypeId.SMALLINT_TYPE;
                case "int": return TTypeId.INT_TYPE;
                case "bigint": return TTypeId.BIGINT_TYPE;
                case "float": return TTypeId.FLOAT_TYPE;
                case "double": return TTypeId.DOUBLE_TYPE;
                case "decimal": return TTypeId.DECIMAL_TYPE;
                case "timestamp": return TTypeId.TIMESTAMP_TYPE;
                case "date": return TTypeId.DATE_TYPE;
                case "varchar": return TTypeId.VARCHAR_TYPE;
                case "char": return TTypeId.CHAR_TYPE;
                case "binary": return TTypeId.BINARY_TYPE;
                case "void": return TTypeId.NULL_TYPE;
                default: return TTypeId.STRING_TYPE;
            }
        }

        /// <summary>
        /// One column of a page: the values in the column type's list, and a bitmap with bit i set
        /// (least significant first) where row i is NULL.
        /// </summary>
        private static TColumn Column(TTypeId type, List<object> values)
        {
            byte[] nulls = new byte[(values.Count + 7) / 8];
            for (int i = 0; i < values.Count; i++)
            {
                if (values[i] is DBNull)
                    nulls[i / 8] |= (byte)(1 << (i % 8));
            }
            var column = new TColumn();
            switch (type)
            {
                case TTypeId.BOOLEAN_TYPE: column.BoolVal = new TBoolColumn { Values = values.Select(v => Convert.ToInt64(Or(v, 0L)) != 0).ToList(), Nulls = nulls }; break;
                case TTypeId.TINYINT_TYPE: column.ByteVal = new TByteColumn { Values = values.Select(v => Convert.ToSByte(Or(v, 0L))).ToList(), Nulls = nulls }; break;
                case TTypeId.SMALLINT_TYPE: column.I16Val = new TI16Column { Values = values.Select(v => Convert.ToInt16(Or(v, 0L))).ToList(), Nulls = nulls }; break;
                case TTypeId.INT_TYPE: column.I32Val = new TI32Column { Values = values.Select(v => Convert.ToInt32(Or(v, 0L))).ToList(), Nulls = nulls }; break;
                case TTypeId.BIGINT_TYPE: column.I64Val = new TI64Column { Values = values.Select(v => Convert.ToInt64(Or(v, 0L))).ToList(), Nulls = nulls }; break;
                case TTypeId.FLOAT_TYPE:
                case TTypeId.DOUBLE_TYPE: column.DoubleVal = new TDoubleColumn { Values = values.Select(v => Convert.ToDouble(Or(v, 0.0))).ToList(), Nulls = nulls }; break;
                case TTypeId.BINARY_TYPE: column.BinaryVal = new TBinaryColumn { Values = values.Select(v => Or(v, new byte[0]) as byte[]).ToList(), Nulls = nulls }; break;
                default: column.StringVal = new TStringColumn { Values = values.Select(v => v is DBNull ? "" : Convert.ToString(v, CultureInfo.InvariantCulture)).ToList(), Nulls = nulls }; break;
            }
            return column;
        }

        /// <summary>
        /// One cell of a row-major page; a NULL leaves the value unset.
        /// </summary>
        private static TColumnValue Value(TTypeId type, object value)
        {
            bool has = !(value is DBNull);
            var cell = new TColumnValue();
            switch (type)
            {
                case TTypeId.BOOLEAN_TYPE: cell.BoolVal = new TBoolValue { HasValue = has, Value = has && Convert.ToInt64(value) != 0 }; break;
                case TTypeId.TINYINT_TYPE: cell.ByteVal = new TByteValue { HasValue = has, Value = Convert.ToSByte(Or(value, 0L)) }; break;
                case TTypeId.SMALLINT_TYPE: cell.I16Val = new TI16Value { HasValue = has, Value = Convert.ToInt16(Or(value, 0L)) }; break;
                case TTypeId.INT_TYPE: cell.I32Val = new TI32Value { HasValue = has, Value = Convert.ToInt32(Or(value, 0L)) }; break;
                case TTypeId.BIGINT_TYPE: cell.I64Val = new TI64Value { HasValue = has, Value = Convert.ToInt64(Or(value, 0L)) }; break;
                case TTypeId.FLOAT_TYPE:
                case TTypeId.DOUBLE_TYPE: cell.DoubleVal = new TDoubleValue { HasValue = has, Value = Convert.ToDouble(Or(value, 0.0)) }; break;
                default: cell.StringVal = new TStringValue { HasValue = has, Value = has ? Convert.ToString(value, CultureInfo.InvariantCulture) : null }; break;
            }
            return cell;
        }

        private static object Or(object value, object whenNull)
        {
            return value is DBNull ? whenNull : value;
        }

        private static THandleIdentifier NewHandle()
        {
            return new THandleIdentifier { Guid = Guid.NewGuid().ToByteArray(), Secret = Guid.NewGuid().ToByteArray() };
        }

        private static string Key(THandleIdentifier id)
        {
            return id == null || id.Guid == null ? "" : Convert.ToBase64String(id.Guid);
        }

        private static TStatus Success()
        {
            return new TStatus { StatusCode = TStatusCode.SUCCESS_STATUS };
        }

        private static TStatus Error(TStatusCode code, string message)
        {
            return new TStatus { StatusCode = code, ErrorMessage = message };
        }
    }
}
