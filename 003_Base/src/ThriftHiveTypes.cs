/*
 * Defines the Thrift structs that carry HiveServer errors, result schemas and two replies that are
 * read but not used. Each Read loops over fields until the Stop marker and keeps a field only when
 * both its id and its wire type match. Any other field is passed to TProtocolUtil.Skip. Each Write
 * emits fields in id order and leaves out string fields that are null. Schema reads and writes its
 * columns by calling FieldSchema's own Read and Write once per list element.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// The error HiveServer returns for a failed call: 1 message, 2 errorCode, 3 SQLState.
/// </summary>
[Serializable]
internal class HiveServerException : Exception, TBase
{
  public HiveServerException() {
  }

  public HiveServerException(string message) {
    Message = message;
  }

  /// <summary>
  /// `new` hides Exception.Message so that Read has a settable place for field 1. Code that holds
  /// this object as an Exception reads the base property instead, which these constructors never
  /// pass the message to.
  /// </summary>
  public new string Message { get; set; }
  public int ErrorCode { get; set; }
  public string SQLState { get; set; }

  public void Read(TProtocol iprot) {
    iprot.ReadStructBegin();
    while (true) {
      TField field = iprot.ReadFieldBegin();
      if (field.Type == TType.Stop)
        break;
      // A known id with an unexpected wire type falls through to Skip, so that property keeps its
      // earlier value.
      if (field.ID == 1 && field.Type == TType.String)
        Message = iprot.ReadString();
      else if (field.ID == 2 && field.Type == TType.I32)
        ErrorCode = iprot.ReadI32();
      else if (field.ID == 3 && field.Type == TType.String)
        SQLState = iprot.ReadString();
      else
        TProtocolUtil.Skip(iprot, field.Type);
      // ReadFieldEnd runs after every field, skipped ones included, so the protocol stays aligned
      // with the next field header.
      iprot.ReadFieldEnd();
    }
    iprot.ReadStructEnd();
  }

  public void Write(TProtocol oprot) {
    oprot.WriteStructBegin(new TStruct("HiveServerException"));
    if (Message != null) {
      oprot.WriteFieldBegin(new TField("message", TType.String, 1));
      oprot.WriteString(Message);
      oprot.WriteFieldEnd();
    }
    // ErrorCode is a value type, so it is written on every call, as 0 when it was never set.
    oprot.WriteFieldBegin(new TField("errorCode", TType.I32, 2));
    oprot.WriteI32(ErrorCode);
    oprot.WriteFieldEnd();
    if (SQLState != null) {
      oprot.WriteFieldBegin(new TField("SQLState", TType.String, 3));
      oprot.WriteString(SQLState);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }
}

/// <summary>
/// One column of a result schema: 1 name, 2 type (a Hive type name such as "int"), 3 comment.
/// </summary>
[Serializable]
internal class FieldSchema : TBase
{
  public string Name { get; set; }
  public string Type { get; set; }
  public string Comment { get; set; }

  public void Read(TProtocol iprot) {
    iprot.ReadStructBegin();
    while (true) {
      TField field = iprot.ReadFieldBegin();
      if (field.Type == TType.Stop)
        break;
      if (field.ID == 1 && field.Type == TType.String)
        Name = iprot.ReadString();
      else if (field.ID == 2 && field.Type == TType.String)
        Type = iprot.ReadString();
      else if (field.ID == 3 && field.Type == TType.String)
        Comment = iprot.ReadString();
      else
        TProtocolUtil.Skip(iprot, field.Type);
      iprot.ReadFieldEnd();
    }
    iprot.ReadStructEnd();
  }

  public void Write(TProtocol oprot) {
    oprot.WriteStructBegin(new TStruct("FieldSchema"));
    string[] values = { Name, Type, Comment };
    string[] names = { "name", "type", "comment" };
    // The index maps to field ids 1 to 3, and the values and names arrays must stay in the same
    // order. For example, with Name null and Type "int", only field 2 is written, named "type".
    for (short i = 0; i < values.Length; i++) {
      if (values[i] == null)
        continue;
      oprot.WriteFieldBegin(new TField(names[i], TType.String, (short)(i + 1)));
      oprot.WriteString(values[i]);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }
}

/// <summary>
/// The schema of the last executed query: 1 fieldSchemas. Field 2 (properties) is skipped.
/// </summary>
[Serializable]
internal class Schema : TBase
{
  public List<FieldSchema> FieldSchemas { get; set; }

  public void Read(TProtocol iprot) {
    iprot.ReadStructBegin();
    while (true) {
      TField field = iprot.ReadFieldBegin();
      if (field.Type == TType.Stop)
        break;
      if (field.ID == 1 && field.Type == TType.List) {
        // The list is created only when field 1 arrives. If it never does, FieldSchemas stays
        // null, and Write then omits the field.
        FieldSchemas = new List<FieldSchema>();
        TList list = iprot.ReadListBegin();
        for (int i = 0; i < list.Count; i++) {
          FieldSchema fieldSchema = new FieldSchema();
          fieldSchema.Read(iprot);
          FieldSchemas.Add(fieldSchema);
        }
        iprot.ReadListEnd();
      } else {
        TProtocolUtil.Skip(iprot, field.Type);
      }
      iprot.ReadFieldEnd();
    }
    iprot.ReadStructEnd();
  }

  public void Write(TProtocol oprot) {
    oprot.WriteStructBegin(new TStruct("Schema"));
    if (FieldSchemas != null) {
      oprot.WriteFieldBegin(new TField("fieldSchemas", TType.List, 1));
      // The list header declares Struct elements and FieldSchemas.Count entries, so the loop below
      // must write exactly that many.
      oprot.WriteListBegin(new TList(TType.Struct, FieldSchemas.Count));
      foreach (FieldSchema fieldSchema in FieldSchemas)
        fieldSchema.Write(oprot);
      oprot.WriteListEnd();
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }
}

/// <summary>
/// getClusterStatus's reply. Nothing reads its fields, so they are skipped on read.
/// </summary>
[Serializable]
internal class HiveClusterStatus : TBase
{
  public void Read(TProtocol iprot) {
    // Skipping with TType.Struct consumes the whole struct, including its stop marker, so there
    // are no ReadStructBegin or ReadStructEnd calls here.
    TProtocolUtil.Skip(iprot, TType.Struct);
  }

  public void Write(TProtocol oprot) {
    // No fields are kept, so only an empty struct is written.
    oprot.WriteStructBegin(new TStruct("HiveClusterStatus"));
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }
}

/// <summary>
/// getQueryPlan's reply. Nothing reads its fields, so they are skipped on read.
/// </summary>
[Serializable]
internal class QueryPlan : TBase
{
  public void Read(TProtocol iprot) {
    TProtocolUtil.Skip(iprot, TType.Struct);
  }

  public void Write(TProtocol oprot) {
    oprot.WriteStructBegin(new TStruct("QueryPlan"));
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }
}
