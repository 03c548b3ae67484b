/*
 * Defines the HiveServer2 request, response and result-set structs, plus the helpers they share
 * for the Thrift wire format. Each struct's Read gives TCLIWire.ReadFields a callback that matches
 * field id and wire type and returns false for anything else, which makes ReadFields skip that
 * field. Write wraps the fields in WriteStruct, which always closes them with a stop field.
 * Responses nest handles, status and schema structs. Fetched data arrives either as rows of
 * TColumnValue unions or as TColumn unions, each holding a typed value list and a null bitmap.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// Reading and writing helpers shared by the HiveServer2 (TCLIService) messages below. Every read
/// skips fields it does not know, so replies from newer servers still decode.
/// </summary>
internal static class TCLIWire
{
  /// <summary>
  /// Loops until the stop field. The callback must read the value exactly when it returns true,
  /// because a false return makes this method skip the value by its wire type. A field whose id
  /// matches but whose type differs is also skipped, which leaves the property at its default. For
  /// example, TStatus reading an unknown id 9 of type I32 gets false from its callback, and the
  /// four bytes are skipped.
  /// </summary>
  public static void ReadFields(TProtocol iprot, Func<TField, bool> readField) {
    iprot.ReadStructBegin();
    while (true) {
      TField field = iprot.ReadFieldBegin();
      if (field.Type == TType.Stop)
        break;
      if (!readField(field))
        TProtocolUtil.Skip(iprot, field.Type);
      iprot.ReadFieldEnd();
    }
    iprot.ReadStructEnd();
  }

  /// <summary>
  /// The new instance fills itself from the protocol. It keeps its initializer values, such as
  /// empty lists, for any field the message does not contain.
  /// </summary>
  public static T ReadStruct<T>(TProtocol iprot) where T : TBase, new() {
    T value = new T();
    value.Read(iprot);
    return value;
  }

  /// <summary>
  /// Reads exactly the count given in the list header, calling the element reader once per element.
  /// A header with count 3 gives a list of capacity 3 filled by three calls. A count of zero gives
  /// an empty list, not null. The element type in the header is not checked here.
  /// </summary>
  public static List<T> ReadList<T>(TProtocol iprot, Func<T> readElement) {
    TList list = iprot.ReadListBegin();
    List<T> values = new List<T>(list.Count);
    for (int i = 0; i < list.Count; i++)
      values.Add(readElement());
    iprot.ReadListEnd();
    return values;
  }

  /// <summary>
  /// The field writes run between struct begin and end, and the stop field is always written. An
  /// empty callback therefore still produces a valid empty struct.
  /// </summary>
  public static void WriteStruct(TProtocol oprot, string name, Action writeFields) {
    oprot.WriteStructBegin(new TStruct(name));
    writeFields();
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  /// <summary>
  /// The value callback must write exactly one value of the stated type. Otherwise a reader that
  /// skips by type loses its place in the stream.
  /// </summary>
  public static void WriteField(TProtocol oprot, string name, TType type, short id, Action writeValue) {
    oprot.WriteFieldBegin(new TField(name, type, id));
    writeValue();
    oprot.WriteFieldEnd();
  }

  /// <summary>Writes a struct field, leaving it out when the value is null.</summary>
  public static void WriteStructField(TProtocol oprot, string name, short id, TBase value) {
    // Because null struct fields are omitted rather than written empty, the reader sees the field
    // as absent and keeps its own default, usually null.
    if (value != null)
      WriteField(oprot, name, TType.Struct, id, () => value.Write(oprot));
  }

  /// <summary>
  /// Reads values.Count before writing anything, so a null list throws. Each element is written by
  /// the callback with no field header of its own; only the list header carries the element type.
  /// </summary>
  public static void WriteList<T>(TProtocol oprot, TType elementType, List<T> values, Action<T> writeElement) {
    oprot.WriteListBegin(new TList(elementType, values.Count));
    foreach (T value in values)
      writeElement(value);
    oprot.WriteListEnd();
  }
}

/// <summary>
/// Two binary fields read as raw bytes. Both are always written, and a null array is written as an
/// empty one.
/// </summary>
internal class THandleIdentifier : TBase
{
  public byte[] Guid { get; set; }
  public byte[] Secret { get; set; }

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      if (f.ID == 1 && f.Type == TType.String) Guid = iprot.ReadBinary();
      else if (f.ID == 2 && f.Type == TType.String) Secret = iprot.ReadBinary();
      else return false;
      return true;
    });
  }

  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, "THandleIdentifier", () => {
      TCLIWire.WriteField(oprot, "guid", TType.String, 1, () => oprot.WriteBinary(Guid ?? new byte[0]));
      TCLIWire.WriteField(oprot, "secret", TType.String, 2, () => oprot.WriteBinary(Secret ?? new byte[0]));
    });
  }
}

internal class TSessionHandle : TBase
{
  /// <summary>
  /// Null when the server sent no field 1. Writing such a handle gives an empty struct.
  /// </summary>
  public THandleIdentifier SessionId { get; set; }

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      if (f.ID != 1 || f.Type != TType.Struct) return false;
      SessionId = TCLIWire.ReadStruct<THandleIdentifier>(iprot);
      return true;
    });
  }

  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, "TSessionHandle", () => TCLIWire.WriteStructField(oprot, "sessionId", 1, SessionId));
  }
}

internal class TOperationHandle : TBase
{
  public THandleIdentifier OperationId { get; set; }
  /// <summary>
  /// Cast directly from the wire integer, so a number with no enum member is kept as that number
  /// rather than rejected.
  /// </summary>
  public TOperationType OperationType { get; set; }
  /// <summary>
  /// False when field 3 is absent.
  /// </summary>
  public bool HasResultSet { get; set; }

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      if (f.ID == 1 && f.Type == TType.Struct) OperationId = TCLIWire.ReadStruct<THandleIdentifier>(iprot);
      else if (f.ID == 2 && f.Type == TType.I32) OperationType = (TOperationType)iprot.ReadI32();
      else if (f.ID == 3 && f.Type == TType.Bool) HasResultSet = iprot.ReadBool();
      else return false;
      return true;
    });
  }

  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, "TOperationHandle", () => {
      TCLIWire.WriteStructField(oprot, "operationId", 1, OperationId);
      // operationType and hasResultSet are written even if never set, as 0 and false, while a null
      // operationId is left out.
      TCLIWire.WriteField(oprot, "operationType", TType.I32, 2, () => oprot.WriteI32((int)OperationType));
      TCLIWire.WriteField(oprot, "hasResultSet", TType.Bool, 3, () => oprot.WriteBool(HasResultSet));
    });
  }
}

/// <summary>
/// The outcome of every HiveServer2 call: 1 statusCode, 5 errorMessage.
/// </summary>
internal class TStatus : TBase
{
  /// <summary>
  /// Cast from the wire integer without a range check. Any ids other than 1 and 5 are skipped by
  /// ReadFields.
  /// </summary>
  public TStatusCode StatusCode { get; set; }
  /// <summary>
  /// Null unless field 5 is present, and left out on write when null.
  /// </summary>
  public string ErrorMessage { get; set; }

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      if (f.ID == 1 && f.Type == TType.I32) StatusCode = (TStatusCode)iprot.ReadI32();
      else if (f.ID == 5 && f.Type == TType.String) ErrorMessage = iprot.ReadString();
      else return false;
      return true;
    });
  }

  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, "TStatus", () => {
      TCLIWire.WriteField(oprot, "statusCode", TType.I32, 1, () => oprot.WriteI32((int)StatusCode));
      if (ErrorMessage != null)
        TCLIWire.WriteField(oprot, "errorMessage", TType.String, 5, () => oprot.WriteString(ErrorMessage));
    });
  }
}

/// <summary>
/// Field 1, client_protocol, is required by the server, so it starts at the newest version known.
/// </summary>
internal class TOpenSessionReq : TBase
{
  public TProtocolVersion Client_protocol { get; set; } = TProtocolVersion.HIVE_CLI_SERVICE_PROTOCOL_V7;

  /// <summary>
  /// Reading replaces the initial version only when field 1 is present with I32 type. Otherwise V7
  /// stays.
  /// </summary>
  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      if (f.ID != 1 || f.Type != TType.I32) return false;
      Client_protocol = (TProtocolVersion)iprot.ReadI32();
      return true;
    });
  }

  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, "TOpenSessionReq", () =>
      TCLIWire.WriteField(oprot, "client_protocol", TType.I32, 1, () => oprot.WriteI32((int)Client_protocol)));
  }
}

internal class TOpenSessionResp : TBase
{
  public TStatus Status { get; set; }
  /// <summary>
  /// Left at the enum's zero value when the server omits field 2, and it is still written back as
  /// that value.
  /// </summary>
  public TProtocolVersion ServerProtocolVersion { get; set; }
  /// <summary>
  /// Null when the server omits field 3. This is the handle type that TCloseSessionReq and
  /// TExecuteStatementReq carry.
  /// </summary>
  public TSessionHandle SessionHandle { get; set; }

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      if (f.ID == 1 && f.Type == TType.Struct) Status = TCLIWire.ReadStruct<TStatus>(iprot);
      else if (f.ID == 2 && f.Type == TType.I32) ServerProtocolVersion = (TProtocolVersion)iprot.ReadI32();
      else if (f.ID == 3 && f.Type == TType.Struct) SessionHandle = TCLIWire.ReadStruct<TSessionHandle>(iprot);
      else return false;
      return true;
    });
  }

  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, "TOpenSessionResp", () => {
      TCLIWire.WriteStructField(oprot, "status", 1, Status);
      TCLIWire.WriteField(oprot, "serverProtocolVersion", TType.I32, 2, () => oprot.WriteI32((int)ServerProtocolVersion));
      TCLIWire.WriteStructField(oprot, "sessionHandle", 3, SessionHandle);
    });
  }
}

internal class TCloseSessionReq : TBase
{
  public TSessionHandle SessionHandle { get; set; }

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      if (f.ID != 1 || f.Type != TType.Struct) return false;
      SessionHandle = TCLIWire.ReadStruct<TSessionHandle>(iprot);
      return true;
    });
  }

  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, "TCloseSessionReq", () => TCLIWire.WriteStructField(oprot, "sessionHandle", 1, SessionHandle));
  }
}

internal class TCloseSessionResp : TBase
{
  public TStatus Status { get; set; }

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      if (f.ID != 1 || f.Type != TType.Struct) return false;
      Status = TCLIWire.ReadStruct<TStatus>(iprot);
      return true;
    });
  }

  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, "TCloseSessionResp", () => TCLIWire.WriteStructField(oprot, "status", 1, Status));
  }
}

internal class TExecuteStatementReq : TBase
{
  public TSessionHandle SessionHandle { get; set; }
  /// <summary>
  /// Left out on write when null. An empty string is still written as field 2.
  /// </summary>
  public string Statement { get; set; }

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      if (f.ID == 1 && f.Type == TType.Struct) SessionHandle = TCLIWire.ReadStruct<TSessionHandle>(iprot);
      else if (f.ID == 2 && f.Type == TType.String) Statement = iprot.ReadString();
      else return false;
      return true;
    });
  }

  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, "TExecuteStatementReq", () => {
      TCLIWire.WriteStructField(oprot, "sessionHandle", 1, SessionHandle);
      if (Statement != null)
        TCLIWire.WriteField(oprot, "statement", TType.String, 2, () => oprot.WriteString(Statement));
    });
  }
}

internal class TExecuteStatementResp : TBase
{
  public TStatus Status { get; set; }
  /// <summary>
  /// Null when the server omits field 2. TFetchResultsReq and TGetResultSetMetadataReq take this
  /// handle type.
  /// </summary>
  public TOperationHandle OperationHandle { get; set; }

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      if (f.ID == 1 && f.Type == TType.Struct) Status = TCLIWire.ReadStruct<TStatus>(iprot);
      else if (f.ID == 2 && f.Type == TType.Struct) OperationHandle = TCLIWire.ReadStruct<TOperationHandle>(iprot);
      else return false;
      return true;
    });
  }

  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, "TExecuteStatementResp", () => {
      TCLIWire.WriteStructField(oprot, "status", 1, Status);
      TCLIWire.WriteStructField(oprot, "operationHandle", 2, OperationHandle);
    });
  }
}

internal class TFetchResultsReq : TBase
{
  public TOperationHandle OperationHandle { get; set; }
  /// <summary>
  /// Written as its integer value. An unset orientation goes out as the enum's zero member.
  /// </summary>
  public TFetchOrientation Orientation { get; set; }
  /// <summary>
  /// Always written as a 64-bit integer, including when left at 0.
  /// </summary>
  public long MaxRows { get; set; }

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      if (f.ID == 1 && f.Type == TType.Struct) OperationHandle = TCLIWire.ReadStruct<TOperationHandle>(iprot);
      else if (f.ID == 2 && f.Type == TType.I32) Orientation = (TFetchOrientation)iprot.ReadI32();
      else if (f.ID == 3 && f.Type == TType.I64) MaxRows = iprot.ReadI64();
      else return false;
      return true;
    });
  }

  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, "TFetchResultsReq", () => {
      TCLIWire.WriteStructField(oprot, "operationHandle", 1, OperationHandle);
      TCLIWire.WriteField(oprot, "orientation", TType.I32, 2, () => oprot.WriteI32((int)Orientation));
      TCLIWire.WriteField(oprot, "maxRows", TType.I64, 3, () => oprot.WriteI64(MaxRows));
    });
  }
}

internal class TFetchResultsResp : TBase
{
  public TStatus Status { get; set; }
  /// <summary>
  /// False when the server omits field 2, so a missing flag reads the same as no further rows.
  /// </summary>
  public bool HasMoreRows { get; set; }
  /// <summary>
  /// Null when field 3 is absent. Callers reading Rows or Columns must check for that first.
  /// </summary>
  public TRowSet Results { get; set; }

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      if (f.ID == 1 && f.Type == TType.Struct) Status = TCLIWire.ReadStruct<TStatus>(iprot);
      else if (f.ID == 2 && f.Type == TType.Bool) HasMoreRows = iprot.ReadBool();
      else if (f.ID == 3 && f.Type == TType.Struct) Results = TCLIWire.ReadStruct<TRowSet>(iprot);
      else return false;
      return true;
    });
  }

  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, "TFetchResultsResp", () => {
      TCLIWire.WriteStructField(oprot, "status", 1, Status);
      TCLIWire.WriteField(oprot, "hasMoreRows", TType.Bool, 2, () => oprot.WriteBool(HasMoreRows));
      TCLIWire.WriteStructField(oprot, "results", 3, Results);
    });
  }
}

internal class TGetResultSetMetadataReq : TBase
{
  public TOperationHandle OperationHandle { get; set; }

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      if (f.ID != 1 || f.Type != TType.Struct) return false;
      OperationHandle = TCLIWire.ReadStruct<TOperationHandle>(iprot);
      return true;
    });
  }

  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, "TGetResultSetMetadataReq", () => TCLIWire.WriteStructField(oprot, "operationHandle", 1, OperationHandle));
  }
}

internal class TGetResultSetMetadataResp : TBase
{
  public TStatus Status { get; set; }
  /// <summary>
  /// Null when the server sends no field 2, so callers get no column list at all rather than an
  /// empty one.
  /// </summary>
  public TTableSchema Schema { get; set; }

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      if (f.ID == 1 && f.Type == TType.Struct) Status = TCLIWire.ReadStruct<TStatus>(iprot);
      else if (f.ID == 2 && f.Type == TType.Struct) Schema = TCLIWire.ReadStruct<TTableSchema>(iprot);
      else return false;
      return true;
    });
  }

  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, "TGetResultSetMetadataResp", () => {
      TCLIWire.WriteStructField(oprot, "status", 1, Status);
      TCLIWire.WriteStructField(oprot, "schema", 2, Schema);
    });
  }
}

internal class TTableSchema : TBase
{
  /// <summary>
  /// Starts empty, so a schema without field 1 yields no columns rather than null. A list present
  /// on the wire replaces it whole.
  /// </summary>
  public List<TColumnDesc> Columns { get; set; } = new List<TColumnDesc>();

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      if (f.ID != 1 || f.Type != TType.List) return false;
      Columns = TCLIWire.ReadList(iprot, () => TCLIWire.ReadStruct<TColumnDesc>(iprot));
      return true;
    });
  }

  public void Write(TProtocol oprot) {
    // WriteList reads Columns.Count, so setting this list to null makes Write throw.
    TCLIWire.WriteStruct(oprot, "TTableSchema", () =>
      TCLIWire.WriteField(oprot, "columns", TType.List, 1, () => TCLIWire.WriteList(oprot, TType.Struct, Columns, c => c.Write(oprot))));
  }
}

internal class TColumnDesc : TBase
{
  /// <summary>
  /// Written as an empty string when null, so field 1 is always present on the wire.
  /// </summary>
  public string ColumnName { get; set; }
  public TTypeDesc TypeDesc { get; set; }
  /// <summary>
  /// Stays 0 when the server omits field 3.
  /// </summary>
  public int Position { get; set; }

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      if (f.ID == 1 && f.Type == TType.String) ColumnName = iprot.ReadString();
      else if (f.ID == 2 && f.Type == TType.Struct) TypeDesc = TCLIWire.ReadStruct<TTypeDesc>(iprot);
      else if (f.ID == 3 && f.Type == TType.I32) Position = iprot.ReadI32();
      else return false;
      return true;
    });
  }

  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, "TColumnDesc", () => {
      TCLIWire.WriteField(oprot, "columnName", TType.String, 1, () => oprot.WriteString(ColumnName ?? ""));
      TCLIWire.WriteStructField(oprot, "typeDesc", 2, TypeDesc);
      TCLIWire.WriteField(oprot, "position", TType.I32, 3, () => oprot.WriteI32(Position));
    });
  }
}

internal class TTypeDesc : TBase
{
  /// <summary>
  /// Starts empty. A types list present on the wire replaces it whole.
  /// </summary>
  public List<TTypeEntry> Types { get; set; } = new List<TTypeEntry>();

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      if (f.ID != 1 || f.Type != TType.List) return false;
      Types = TCLIWire.ReadList(iprot, () => TCLIWire.ReadStruct<TTypeEntry>(iprot));
      return true;
    });
  }

  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, "TTypeDesc", () =>
      TCLIWire.WriteField(oprot, "types", TType.List, 1, () => TCLIWire.WriteList(oprot, TType.Struct, Types, t => t.Write(oprot))));
  }
}

/// <summary>
/// A union of which only the primitive entry (field 1) is read; the complex entries are skipped.
/// </summary>
internal class TTypeEntry : TBase
{
  /// <summary>
  /// Null for any entry that is not primitive, because ReadFields skips every other member of the
  /// union.
  /// </summary>
  public TPrimitiveTypeEntry PrimitiveEntry { get; set; }

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      if (f.ID != 1 || f.Type != TType.Struct) return false;
      PrimitiveEntry = TCLIWire.ReadStruct<TPrimitiveTypeEntry>(iprot);
      return true;
    });
  }

  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, "TTypeEntry", () => TCLIWire.WriteStructField(oprot, "primitiveEntry", 1, PrimitiveEntry));
  }
}

internal class TPrimitiveTypeEntry : TBase
{
  /// <summary>
  /// Cast from the wire integer without a range check, so an unknown type id keeps its numeric
  /// value.
  /// </summary>
  public TTypeId Type { get; set; }

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      if (f.ID != 1 || f.Type != TType.I32) return false;
      Type = (TTypeId)iprot.ReadI32();
      return true;
    });
  }

  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, "TPrimitiveTypeEntry", () => TCLIWire.WriteField(oprot, "type", TType.I32, 1, () => oprot.WriteI32((int)Type)));
  }
}

/// <summary>
/// A page of rows: row-major in Rows (field 2) or column-major in Columns (field 3).
/// </summary>
internal class TRowSet : TBase
{
  /// <summary>
  /// Always written, as 0 when unset.
  /// </summary>
  public long StartRowOffset { get; set; }
  /// <summary>
  /// Starts empty and is always written, while Columns stays null unless field 3 arrives. For a
  /// column-major reply, Rows is empty and Columns is non-null, so a null check on Columns tells
  /// the layouts apart.
  /// </summary>
  public List<TRow> Rows { get; set; } = new List<TRow>();
  public List<TColumn> Columns { get; set; }

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      if (f.ID == 1 && f.Type == TType.I64) StartRowOffset = iprot.ReadI64();
      else if (f.ID == 2 && f.Type == TType.List) Rows = TCLIWire.ReadList(iprot, () => TCLIWire.ReadStruct<TRow>(iprot));
      else if (f.ID == 3 && f.Type == TType.List) Columns = TCLIWire.ReadList(iprot, () => TCLIWire.ReadStruct<TColumn>(iprot));
      else return false;
      return true;
    });
  }

  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, "TRowSet", () => {
      TCLIWire.WriteField(oprot, "startRowOffset", TType.I64, 1, () => oprot.WriteI64(StartRowOffset));
      TCLIWire.WriteField(oprot, "rows", TType.List, 2, () => TCLIWire.WriteList(oprot, TType.Struct, Rows, r => r.Write(oprot)));
      // Written only when set, so a row-major set is sent without a field 3.
      if (Columns != null)
        TCLIWire.WriteField(oprot, "columns", TType.List, 3, () => TCLIWire.WriteList(oprot, TType.Struct, Columns, c => c.Write(oprot)));
    });
  }
}

internal class TRow : TBase
{
  /// <summary>
  /// Starts empty, so a row without field 1 has no cells. A list read from the wire replaces it.
  /// </summary>
  public List<TColumnValue> ColVals { get; set; } = new List<TColumnValue>();

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      if (f.ID != 1 || f.Type != TType.List) return false;
      ColVals = TCLIWire.ReadList(iprot, () => TCLIWire.ReadStruct<TColumnValue>(iprot));
      return true;
    });
  }

  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, "TRow", () =>
      TCLIWire.WriteField(oprot, "colVals", TType.List, 1, () => TCLIWire.WriteList(oprot, TType.Struct, ColVals, v => v.Write(oprot))));
  }
}

/// <summary>
/// One cell of a row-major row set: a struct whose optional field 1 holds the value; a missing
/// value is SQL NULL.
/// </summary>
internal abstract class TCLIValue<T> : TBase
{
  /// <summary>
  /// Holds default(T) whenever HasValue is false. For TI32Value, a NULL cell and a stored 0 both
  /// show Value 0, and only HasValue separates them.
  /// </summary>
  public T Value { get; set; }
  /// <summary>
  /// Set by Read only on a matching field 1, or by the caller. Write sends a value only when this
  /// is true.
  /// </summary>
  public bool HasValue { get; set; }
  /// <summary>
  /// Read compares the field's wire type with this. A field 1 of any other type is skipped, and the
  /// cell stays NULL.
  /// </summary>
  protected abstract TType ValueType { get; }
  protected abstract T ReadValue(TProtocol iprot);
  protected abstract void WriteValue(TProtocol oprot, T value);

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      if (f.ID != 1 || f.Type != ValueType) return false;
      Value = ReadValue(iprot);
      HasValue = true;
      return true;
    });
  }

  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, GetType().Name, () => {
      if (HasValue)
        TCLIWire.WriteField(oprot, "value", ValueType, 1, () => WriteValue(oprot, Value));
    });
  }
}

internal class TBoolValue : TCLIValue<bool>
{
  protected override TType ValueType => TType.Bool;
  protected override bool ReadValue(TProtocol iprot) => iprot.ReadBool();
  protected override void WriteValue(TProtocol oprot, bool value) => oprot.WriteBool(value);
}

internal class TByteValue : TCLIValue<sbyte>
{
  protected override TType ValueType => TType.Byte;
  /// <summary>
  /// Thrift's byte type is signed, which is why this cell and TByteColumn use sbyte.
  /// </summary>
  protected override sbyte ReadValue(TProtocol iprot) => iprot.ReadByte();
  protected override void WriteValue(TProtocol oprot, sbyte value) => oprot.WriteByte(value);
}

internal class TI16Value : TCLIValue<short>
{
  protected override TType ValueType => TType.I16;
  protected override short ReadValue(TProtocol iprot) => iprot.ReadI16();
  protected override void WriteValue(TProtocol oprot, short value) => oprot.WriteI16(value);
}

internal class TI32Value : TCLIValue<int>
{
  protected override TType ValueType => TType.I32;
  protected override int ReadValue(TProtocol iprot) => iprot.ReadI32();
  protected override void WriteValue(TProtocol oprot, int value) => oprot.WriteI32(value);
}

internal class TI64Value : TCLIValue<long>
{
  protected override TType ValueType => TType.I64;
  protected override long ReadValue(TProtocol iprot) => iprot.ReadI64();
  protected override void WriteValue(TProtocol oprot, long value) => oprot.WriteI64(value);
}

internal class TDoubleValue : TCLIValue<double>
{
  protected override TType ValueType => TType.Double;
  protected override double ReadValue(TProtocol iprot) => iprot.ReadDouble();
  protected override void WriteValue(TProtocol oprot, double value) => oprot.WriteDouble(value);
}

internal class TStringValue : TCLIValue<string>
{
  protected override TType ValueType => TType.String;
  protected override string ReadValue(TProtocol iprot) => iprot.ReadString();
  protected override void WriteValue(TProtocol oprot, string value) => oprot.WriteString(value);
}

/// <summary>
/// A union: exactly one of fields 1-7 is set, and __isset tells which.
/// </summary>
internal class TColumnValue : TBase
{
  /// <summary>
  /// Each setter below raises its own isset flag, so assigning any value, even null, marks that
  /// member as set.
  /// </summary>
  private TBoolValue _boolVal;
  private TByteValue _byteVal;
  private TI16Value _i16Val;
  private TI32Value _i32Val;
  private TI64Value _i64Val;
  private TDoubleValue _doubleVal;
  private TStringValue _stringVal;

  public TBoolValue BoolVal { get { return _boolVal; } set { __isset.boolVal = true; _boolVal = value; } }
  public TByteValue ByteVal { get { return _byteVal; } set { __isset.byteVal = true; _byteVal = value; } }
  public TI16Value I16Val { get { return _i16Val; } set { __isset.i16Val = true; _i16Val = value; } }
  public TI32Value I32Val { get { return _i32Val; } set { __isset.i32Val = true; _i32Val = value; } }
  public TI64Value I64Val { get { return _i64Val; } set { __isset.i64Val = true; _i64Val = value; } }
  public TDoubleValue DoubleVal { get { return _doubleVal; } set { __isset.doubleVal = true; _doubleVal = value; } }
  public TStringValue StringVal { get { return _stringVal; } set { __isset.stringVal = true; _stringVal = value; } }

  /// <summary>
  /// Public and mutable. Read raises a flag through the property setter, but Write ignores the
  /// flags and decides by null checks alone, so a member assigned null is flagged yet not written.
  /// </summary>
  public Isset __isset;
  public struct Isset {
    public bool boolVal;
    public bool byteVal;
    public bool i16Val;
    public bool i32Val;
    public bool i64Val;
    public bool doubleVal;
    public bool stringVal;
  }

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      // Non-struct fields are skipped before the id is checked, as are ids outside 1-7. For
      // example, id 4 with struct type becomes I32Val and raises __isset.i32Val, while id 4 with
      // type I32 is skipped and nothing is flagged.
      if (f.Type != TType.Struct) return false;
      switch (f.ID) {
        case 1: BoolVal = TCLIWire.ReadStruct<TBoolValue>(iprot); break;
        case 2: ByteVal = TCLIWire.ReadStruct<TByteValue>(iprot); break;
        case 3: I16Val = TCLIWire.ReadStruct<TI16Value>(iprot); break;
        case 4: I32Val = TCLIWire.ReadStruct<TI32Value>(iprot); break;
        case 5: I64Val = TCLIWire.ReadStruct<TI64Value>(iprot); break;
        case 6: DoubleVal = TCLIWire.ReadStruct<TDoubleValue>(iprot); break;
        case 7: StringVal = TCLIWire.ReadStruct<TStringValue>(iprot); break;
        default: return false;
      }
      return true;
    });
  }

  /// <summary>
  /// Writes each non-null member in id order. With no member set, the union goes out as an empty
  /// struct.
  /// </summary>
  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, "TColumnValue", () => {
      TCLIWire.WriteStructField(oprot, "boolVal", 1, BoolVal);
      TCLIWire.WriteStructField(oprot, "byteVal", 2, ByteVal);
      TCLIWire.WriteStructField(oprot, "i16Val", 3, I16Val);
      TCLIWire.WriteStructField(oprot, "i32Val", 4, I32Val);
      TCLIWire.WriteStructField(oprot, "i64Val", 5, I64Val);
      TCLIWire.WriteStructField(oprot, "doubleVal", 6, DoubleVal);
      TCLIWire.WriteStructField(oprot, "stringVal", 7, StringVal);
    });
  }
}

/// <summary>
/// One column of a column-major row set: 1 the values, 2 a bitmap with a set bit for each NULL.
/// </summary>
internal abstract class TCLIColumn<T> : TBase
{
  /// <summary>
  /// Both properties start empty, so a column missing either field reads as an empty list or bitmap
  /// rather than null.
  /// </summary>
  public List<T> Values { get; set; } = new List<T>();
  /// <summary>
  /// An empty array, the default, has no bits set and so marks no value as NULL.
  /// </summary>
  public byte[] Nulls { get; set; } = new byte[0];
  protected abstract TType ValueType { get; }
  protected abstract T ReadValue(TProtocol iprot);
  protected abstract void WriteValue(TProtocol oprot, T value);

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      // Values are read one by one with the subclass's ReadValue, with no struct around each
      // element. The list header's element type is not compared with ValueType.
      if (f.ID == 1 && f.Type == TType.List) Values = TCLIWire.ReadList(iprot, () => ReadValue(iprot));
      else if (f.ID == 2 && f.Type == TType.String) Nulls = iprot.ReadBinary();
      else return false;
      return true;
    });
  }

  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, GetType().Name, () => {
      // Both fields are always written. The list header declares ValueType, so in every subclass
      // ValueType must match what WriteValue writes.
      TCLIWire.WriteField(oprot, "values", TType.List, 1, () => TCLIWire.WriteList(oprot, ValueType, Values, v => WriteValue(oprot, v)));
      TCLIWire.WriteField(oprot, "nulls", TType.String, 2, () => oprot.WriteBinary(Nulls));
    });
  }
}

internal class TBoolColumn : TCLIColumn<bool>
{
  protected override TType ValueType => TType.Bool;
  protected override bool ReadValue(TProtocol iprot) => iprot.ReadBool();
  protected override void WriteValue(TProtocol oprot, bool value) => oprot.WriteBool(value);
}

internal class TByteColumn : TCLIColumn<sbyte>
{
  protected override TType ValueType => TType.Byte;
  protected override sbyte ReadValue(TProtocol iprot) => iprot.ReadByte();
  protected override void WriteValue(TProtocol oprot, sbyte value) => oprot.WriteByte(value);
}

internal class TI16Column : TCLIColumn<short>
{
  protected override TType ValueType => TType.I16;
  protected override short ReadValue(TProtocol iprot) => iprot.ReadI16();
  protected override void WriteValue(TProtocol oprot, short value) => oprot.WriteI16(value);
}

internal class TI32Column : TCLIColumn<int>
{
  protected override TType ValueType => TType.I32;
  protected override int ReadValue(TProtocol iprot) => iprot.ReadI32();
  protected override void WriteValue(TProtocol oprot, int value) => oprot.WriteI32(value);
}

internal class TI64Column : TCLIColumn<long>
{
  protected override TType ValueType => TType.I64;
  protected override long ReadValue(TProtocol iprot) => iprot.ReadI64();
  protected override void WriteValue(TProtocol oprot, long value) => oprot.WriteI64(value);
}

internal class TDoubleColumn : TCLIColumn<double>
{
  protected override TType ValueType => TType.Double;
  protected override double ReadValue(TProtocol iprot) => iprot.ReadDouble();
  protected override void WriteValue(TProtocol oprot, double value) => oprot.WriteDouble(value);
}

internal class TStringColumn : TCLIColumn<string>
{
  protected override TType ValueType => TType.String;
  protected override string ReadValue(TProtocol iprot) => iprot.ReadString();
  /// <summary>
  /// A null string is written as empty, so on the wire a NULL is known only from the Nulls bitmap.
  /// </summary>
  protected override void WriteValue(TProtocol oprot, string value) => oprot.WriteString(value ?? "");
}

internal class TBinaryColumn : TCLIColumn<byte[]>
{
  /// <summary>
  /// Binary data shares Thrift's string wire type. ReadBinary returns the raw bytes without
  /// decoding them as text.
  /// </summary>
  protected override TType ValueType => TType.String;
  protected override byte[] ReadValue(TProtocol iprot) => iprot.ReadBinary();
  protected override void WriteValue(TProtocol oprot, byte[] value) => oprot.WriteBinary(value ?? new byte[0]);
}

/// <summary>
/// A union: exactly one of fields 1-8 is set, and __isset tells which.
/// </summary>
internal class TColumn : TBase
{
  /// <summary>
  /// Same isset pattern as TColumnValue, with an eighth member for binary columns.
  /// </summary>
  private TBoolColumn _boolVal;
  private TByteColumn _byteVal;
  private TI16Column _i16Val;
  private TI32Column _i32Val;
  private TI64Column _i64Val;
  private TDoubleColumn _doubleVal;
  private TStringColumn _stringVal;
  private TBinaryColumn _binaryVal;

  public TBoolColumn BoolVal { get { return _boolVal; } set { __isset.boolVal = true; _boolVal = value; } }
  public TByteColumn ByteVal { get { return _byteVal; } set { __isset.byteVal = true; _byteVal = value; } }
  public TI16Column I16Val { get { return _i16Val; } set { __isset.i16Val = true; _i16Val = value; } }
  public TI32Column I32Val { get { return _i32Val; } set { __isset.i32Val = true; _i32Val = value; } }
  public TI64Column I64Val { get { return _i64Val; } set { __isset.i64Val = true; _i64Val = value; } }
  public TDoubleColumn DoubleVal { get { return _doubleVal; } set { __isset.doubleVal = true; _doubleVal = value; } }
  public TStringColumn StringVal { get { return _stringVal; } set { __isset.stringVal = true; _stringVal = value; } }
  public TBinaryColumn BinaryVal { get { return _binaryVal; } set { __isset.binaryVal = true; _binaryVal = value; } }

  public Isset __isset;
  public struct Isset {
    public bool boolVal;
    public bool byteVal;
    public bool i16Val;
    public bool i32Val;
    public bool i64Val;
    public bool doubleVal;
    public bool stringVal;
    public bool binaryVal;
  }

  public void Read(TProtocol iprot) {
    TCLIWire.ReadFields(iprot, f => {
      // Dispatches like TColumnValue.Read, with id 8 selecting a binary column. Any other id, or
      // any non-struct field, is skipped.
      if (f.Type != TType.Struct) return false;
      switch (f.ID) {
        case 1: BoolVal = TCLIWire.ReadStruct<TBoolColumn>(iprot); break;
        case 2: ByteVal = TCLIWire.ReadStruct<TByteColumn>(iprot); break;
        case 3: I16Val = TCLIWire.ReadStruct<TI16Column>(iprot); break;
        case 4: I32Val = TCLIWire.ReadStruct<TI32Column>(iprot); break;
        case 5: I64Val = TCLIWire.ReadStruct<TI64Column>(iprot); break;
        case 6: DoubleVal = TCLIWire.ReadStruct<TDoubleColumn>(iprot); break;
        case 7: StringVal = TCLIWire.ReadStruct<TStringColumn>(iprot); break;
        case 8: BinaryVal = TCLIWire.ReadStruct<TBinaryColumn>(iprot); break;
        default: return false;
      }
      return true;
    });
  }

  /// <summary>
  /// Writes each non-null member in id order, whatever __isset says.
  /// </summary>
  public void Write(TProtocol oprot) {
    TCLIWire.WriteStruct(oprot, "TColumn", () => {
      TCLIWire.WriteStructField(oprot, "boolVal", 1, BoolVal);
      TCLIWire.WriteStructField(oprot, "byteVal", 2, ByteVal);
      TCLIWire.WriteStructField(oprot, "i16Val", 3, I16Val);
      TCLIWire.WriteStructField(oprot, "i32Val", 4, I32Val);
      TCLIWire.WriteStructField(oprot, "i64Val", 5, I64Val);
      TCLIWire.WriteStructField(oprot, "doubleVal", 6, DoubleVal);
      TCLIWire.WriteStructField(oprot, "stringVal", 7, StringVal);
      TCLIWire.WriteStructField(oprot, "binaryVal", 8, BinaryVal);
    });
  }
}
