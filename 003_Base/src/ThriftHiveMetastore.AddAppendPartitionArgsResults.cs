/*
 * Serializes the argument and result structs of several partition-adding and partition-appending
 * calls over a Thrift protocol. Each args class holds the values a caller sends, and each result
 * class holds either a return value in slot 0 or one of three exception structs in slots 1 to 3.
 * Property setters raise the matching flag in the class's Isset struct, and Write checks those
 * flags so that only assigned fields go onto the wire. Read walks field headers until a Stop
 * marker, dispatches on the field ID and skips anything it does not recognize; it assigns through
 * the same setters, so the flags come back on. Nested structs and list elements read and write
 * themselves on the same protocol instance, in stream order.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

internal partial class ThriftHiveMetastore {
  internal partial class add_partition_with_environment_context_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    /// <summary>
    /// One flag per result slot: the returned value and the three exception slots, which map to IDs
    /// 0 to 3 in the result classes below.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool success;
      public bool o1;
      public bool o2;
      public bool o3;
    }
  }

  /// <summary>
  /// Argument struct that carries a list of Partition structs as field 1; a default-constructed
  /// instance writes an empty struct because no flag is set.
  /// </summary>
  [Serializable]
  internal class add_partitions_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    /// <summary>
    /// Stays null until it is assigned through New_parts or filled by Read.
    /// </summary>
    private System.Collections.Generic.List<Partition> _new_parts;

    /// <summary>
    /// Public and mutable: clearing a flag here hides the field from Write without clearing the
    /// stored value, because Write tests the flag as well as the null check.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool new_parts;
    }

    public System.Collections.Generic.List<Partition> New_parts
    {
      get
      {
        return _new_parts;
      }
      set
      {
        // The flag is raised before the value is stored, so assigning null still marks the field
        // as set; Write then leaves it out because of its null check.
        __isset.new_parts = true;
        this._new_parts = value;
      }
    }

    /// <summary>
    /// Leaves every field null and every flag false; callers set fields through the properties so
    /// that the flags are raised.
    /// </summary>
    public add_partitions_args() {
    }

    /// <summary>
    /// Fills this instance from the protocol. Fields may arrive in any order and are matched by ID,
    /// so any field absent from the stream keeps whatever value the instance already held.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
        {
            TField field;
            iprot.ReadStructBegin();
            while (true)
            {
                field = iprot.ReadFieldBegin();
                // A Stop-typed header marks the end of the struct; without this break the loop
                // would go on reading the bytes that follow the struct.
                if (field.Type == Thrift.Protocol.TType.Stop) { 
                    break;
                }
                switch (field.ID)
                {
                    case 1:
                      // Only a list-typed field 1 is accepted; any other wire type under ID 1 is
                      // skipped rather than rejected, and New_parts is left untouched.
                      if (field.Type == Thrift.Protocol.TType.List) {
                        {
                          // A fresh list replaces any earlier one, so if field 1 is repeated, only
                          // the elements of its last occurrence are kept.
                          New_parts = new System.Collections.Generic.List<Partition>();
                          // The list header gives the element count, and the loop reads exactly
                          // that many Partition structs: a count of 3 gives three Read calls, and
                          // a count of 0 gives an empty list.
                          TList _list1 = iprot.ReadListBegin();
                          for( int _i2 = 0; _i2 < _list1.Count; ++_i2)
                          {
                            Partition _elem3 = new Partition();
                            _elem3 = new Partition();
                            // Each element deserializes itself from the same protocol and consumes
                            // its bytes before the next element begins.
                            _elem3.Read(iprot);
                            New_parts.Add(_elem3);
                          }
                          iprot.ReadListEnd();
                        }
                      } else { 
                        // Skip consumes the whole value of the declared type, so the stream stays
                        // aligned for the next field header.
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                      }
                      break;
                    default: 
                      // Unknown field IDs are skipped, so a peer that sends extra fields does not
                      // stop decoding.
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                      break;
                }
                // Called after every field, whether it was decoded or skipped, so each
                // ReadFieldBegin is paired with an end call.
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }
    

/// <summary>
/// Writes the struct header, then field 1 only when it is both flagged and non-null, then the Stop
/// marker that Read relies on to end its loop.
/// </summary>
public void Write(Thrift.Protocol.TProtocol oprot) {
      // The struct name goes to the protocol, but the Read methods here never check it; they match
      // fields by ID only.
      TStruct struc = new TStruct("add_partitions_args");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (New_parts != null && __isset.new_parts) {
        field.Name = "new_parts";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        {
          // The header records the struct element type and the count taken before iteration;
          // changing the list during the foreach would throw, and the written count would no
          // longer match the elements.
          oprot.WriteListBegin(new TList(Thrift.Protocol.TType.Struct, New_parts.Count));
          foreach (Partition _iter4 in New_parts)
          {
            _iter4.Write(oprot);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The Stop marker is written even when no field was, so an unset instance still produces a
      // well-formed empty struct.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("add_partitions_args(");
      __sb.Append("New_parts: ");
      __sb.Append(New_parts);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

  /// <summary>
  /// Result struct for the list-based add call: slot 0 holds an int return value, and slots 1 to 3
  /// hold an exception struct.
  /// </summary>
  [Serializable]
  internal class add_partitions_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    /// <summary>
    /// As a value type this reads as 0 until it is assigned; only __isset.success tells a real 0
    /// apart from an unset value.
    /// </summary>
    private int _success;
    private InvalidObjectException _o1;
    private AlreadyExistsException _o2;
    private MetaException _o3;

    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool success;
      public bool o1;
      public bool o2;
      public bool o3;
    }

    public int Success
    {
      get
      {
        return _success;
      }
      set
      {
        __isset.success = true;
        this._success = value;
      }
    }

    public InvalidObjectException O1
    {
      get
      {
        return _o1;
      }
      set
      {
        __isset.o1 = true;
        this._o1 = value;
      }
    }

    public AlreadyExistsException O2
    {
      get
      {
        return _o2;
      }
      set
      {
        __isset.o2 = true;
        this._o2 = value;
      }
    }

    public MetaException O3
    {
      get
      {
        return _o3;
      }
      set
      {
        __isset.o3 = true;
        this._o3 = value;
      }
    }

    public add_partitions_result() {
    }

    /// <summary>
    /// Uses the same dispatch as the argument readers, except that ID 0 carries the return value.
    /// Several slots can end up set if the stream holds several fields, because each case assigns
    /// only its own member.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
        {
            TField field;
            iprot.ReadStructBegin();
            while (true)
            {
                field = iprot.ReadFieldBegin();
                if (field.Type == Thrift.Protocol.TType.Stop) { 
                  break;
                }
                switch (field.ID)
                {
                  case 0:
                    // Only an I32-typed field 0 sets Success; anything else under ID 0 is skipped,
                    // and Success stays unset.
                    if (field.Type == Thrift.Protocol.TType.I32) {
                      Success = iprot.ReadI32();
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  case 1:
                    if (field.Type == Thrift.Protocol.TType.Struct) {
                      // The exception instance is stored through the setter first and then filled
                      // from the stream, so its own Read decides which of its members are
                      // populated.
                      O1 = new InvalidObjectException();
                      O1.Read(iprot);
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  case 2:
                    if (field.Type == Thrift.Protocol.TType.Struct) {
                      O2 = new AlreadyExistsException();
                      O2.Read(iprot);
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  case 3:
                    if (field.Type == Thrift.Protocol.TType.Struct) {
                      O3 = new MetaException();
                      O3.Read(iprot);
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  default: 
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }
    

/// <summary>
/// Writes at most one field. The else-if chain picks the first flagged slot in the order Success,
/// O1, O2, O3, so when several flags are set, only the earliest is sent.
/// </summary>
public void Write(Thrift.Protocol.TProtocol oprot) {
      TStruct struc = new TStruct("add_partitions_result");
      oprot.WriteStructBegin(struc);
      TField field = new TField();

      // There is no null check because Success is an int; a raised flag with the value 0 still
      // writes a field carrying 0.
      if (this.__isset.success) {
        field.Name = "Success";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 0;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(Success);
        oprot.WriteFieldEnd();
      } else if (this.__isset.o1) {
        // When O1 is flagged but null, nothing is written and the later slots are not tried, which
        // leaves only the Stop marker.
        if (O1 != null) {
          field.Name = "O1";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          O1.Write(oprot);
          oprot.WriteFieldEnd();
        }
      } else if (this.__isset.o2) {
        if (O2 != null) {
          field.Name = "O2";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          O2.Write(oprot);
          oprot.WriteFieldEnd();
        }
      } else if (this.__isset.o3) {
        if (O3 != null) {
          field.Name = "O3";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          O3.Write(oprot);
          oprot.WriteFieldEnd();
        }
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Success is printed even when it is unset, showing 0, while each exception slot prints
    /// &lt;null&gt; when it is absent.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("add_partitions_result(");
      __sb.Append("Success: ");
      __sb.Append(Success);
      __sb.Append(",O1: ");
      __sb.Append(O1== null ? "<null>" : O1.ToString());
      __sb.Append(",O2: ");
      __sb.Append(O2== null ? "<null>" : O2.ToString());
      __sb.Append(",O3: ");
      __sb.Append(O3== null ? "<null>" : O3.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }

  /// <summary>
  /// Argument struct that names a database and a table and carries an ordered list of partition
  /// values, as fields 1, 2 and 3.
  /// </summary>
  [Serializable]
  internal class append_partition_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private string _db_name;
    private string _tbl_name;
    /// <summary>
    /// Order is preserved: Write emits the elements in list order, and Read appends them in stream
    /// order.
    /// </summary>
    private System.Collections.Generic.List<string> _part_vals;

    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool db_name;
      public bool tbl_name;
      public bool part_vals;
    }

    public string Db_name
    {
      get
      {
        return _db_name;
      }
      set
      {
        __isset.db_name = true;
        this._db_name = value;
      }
    }

    public string Tbl_name
    {
      get
      {
        return _tbl_name;
      }
      set
      {
        __isset.tbl_name = true;
        this._tbl_name = value;
      }
    }

    public System.Collections.Generic.List<string> Part_vals
    {
      get
      {
        return _part_vals;
      }
      set
      {
        __isset.part_vals = true;
        this._part_vals = value;
      }
    }

    public append_partition_args() {
    }

    /// <summary>
    /// Strings and the list are assigned through the setters, so each field read from the stream
    /// also raises its flag.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
        {
            TField field;
            iprot.ReadStructBegin();
            while (true)
            {
                field = iprot.ReadFieldBegin();
                if (field.Type == Thrift.Protocol.TType.Stop) { 
                  break;
                }
                switch (field.ID)
                {
                  case 1:
                    if (field.Type == Thrift.Protocol.TType.String) {
                      Db_name = iprot.ReadString();
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  case 2:
                    if (field.Type == Thrift.Protocol.TType.String) {
                      Tbl_name = iprot.ReadString();
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  case 3:
                    if (field.Type == Thrift.Protocol.TType.List) {
                      {
                        // A repeated field 3 replaces the earlier list instead of adding to it.
                        Part_vals = new System.Collections.Generic.List<string>();
                        TList _list5 = iprot.ReadListBegin();
                        for( int _i6 = 0; _i6 < _list5.Count; ++_i6)
                        {
                          // Each element is read as a plain string: a count of 2 produces two
                          // ReadString calls and a two-item list.
                          string _elem7 = null;
                          _elem7 = iprot.ReadString();
                          Part_vals.Add(_elem7);
                        }
                        iprot.ReadListEnd();
                      }
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  default: 
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }
    

/// <summary>
/// Each field is written only if it is flagged and non-null, in ID order 1 to 3; an instance with
/// only Db_name set writes one field followed by Stop.
/// </summary>
public void Write(Thrift.Protocol.TProtocol oprot) {
      TStruct struc = new TStruct("append_partition_args");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (Db_name != null && __isset.db_name) {
        field.Name = "db_name";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Db_name);
        oprot.WriteFieldEnd();
      }
      if (Tbl_name != null && __isset.tbl_name) {
        field.Name = "tbl_name";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Tbl_name);
        oprot.WriteFieldEnd();
      }
      if (Part_vals != null && __isset.part_vals) {
        field.Name = "part_vals";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          // The String element type and the count go into the header, so the reader knows how many
          // elements to read before reading any of them.
          oprot.WriteListBegin(new TList(Thrift.Protocol.TType.String, Part_vals.Count));
          foreach (string _iter8 in Part_vals)
          {
            oprot.WriteString(_iter8);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("append_partition_args(");
      __sb.Append("Db_name: ");
      __sb.Append(Db_name);
      __sb.Append(",Tbl_name: ");
      __sb.Append(Tbl_name);
      __sb.Append(",Part_vals: ");
      __sb.Append(Part_vals);
      __sb.Append(")");
      return __sb.ToString();
    }

  }

  /// <summary>
  /// Result struct whose return slot holds a Partition struct rather than a scalar, alongside the
  /// same three exception slots.
  /// </summary>
  [Serializable]
  internal class append_partition_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private Partition _success;
    private InvalidObjectException _o1;
    private AlreadyExistsException _o2;
    private MetaException _o3;

    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool success;
      public bool o1;
      public bool o2;
      public bool o3;
    }

    public Partition Success
    {
      get
      {
        return _success;
      }
      set
      {
        __isset.success = true;
        this._success = value;
      }
    }

    public InvalidObjectException O1
    {
      get
      {
        return _o1;
      }
      set
      {
        __isset.o1 = true;
        this._o1 = value;
      }
    }

    public AlreadyExistsException O2
    {
      get
      {
        return _o2;
      }
      set
      {
        __isset.o2 = true;
        this._o2 = value;
      }
    }

    public MetaException O3
    {
      get
      {
        return _o3;
      }
      set
      {
        __isset.o3 = true;
        this._o3 = value;
      }
    }

    public append_partition_result() {
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
        {
            TField field;
            iprot.ReadStructBegin();
            while (true)
            {
                field = iprot.ReadFieldBegin();
                if (field.Type == Thrift.Protocol.TType.Stop) { 
                  break;
                }
                switch (field.ID)
                {
                  case 0:
                    if (field.Type == Thrift.Protocol.TType.Struct) {
                      // The Partition is assigned before it is filled, so Success and its flag are
                      // already set if the nested Read throws partway through.
                      Success = new Partition();
                      Success.Read(iprot);
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  case 1:
                    if (field.Type == Thrift.Protocol.TType.Struct) {
                      O1 = new InvalidObjectException();
                      O1.Read(iprot);
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  case 2:
                    if (field.Type == Thrift.Protocol.TType.Struct) {
                      O2 = new AlreadyExistsException();
                      O2.Read(iprot);
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  case 3:
                    if (field.Type == Thrift.Protocol.TType.Struct) {
                      O3 = new MetaException();
                      O3.Read(iprot);
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  default: 
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }
    

/// <summary>
/// Success needs a null check here because it is a reference; a flagged null Success writes only
/// the Stop marker, since the chain never falls through to the exception slots.
/// </summary>
public void Write(Thrift.Protocol.TProtocol oprot) {
      TStruct struc = new TStruct("append_partition_result");
      oprot.WriteStructBegin(struc);
      TField field = new TField();

      if (this.__isset.success) {
        if (Success != null) {
          field.Name = "Success";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 0;
          oprot.WriteFieldBegin(field);
          Success.Write(oprot);
          oprot.WriteFieldEnd();
        }
      } else if (this.__isset.o1) {
        if (O1 != null) {
          field.Name = "O1";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          O1.Write(oprot);
          oprot.WriteFieldEnd();
        }
      } else if (this.__isset.o2) {
        if (O2 != null) {
          field.Name = "O2";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          O2.Write(oprot);
          oprot.WriteFieldEnd();
        }
      } else if (this.__isset.o3) {
        if (O3 != null) {
          field.Name = "O3";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          O3.Write(oprot);
          oprot.WriteFieldEnd();
        }
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Every slot, Success included, prints &lt;null&gt; when its reference is null.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("append_partition_result(");
      __sb.Append("Success: ");
      __sb.Append(Success== null ? "<null>" : Success.ToString());
      __sb.Append(",O1: ");
      __sb.Append(O1== null ? "<null>" : O1.ToString());
      __sb.Append(",O2: ");
      __sb.Append(O2== null ? "<null>" : O2.ToString());
      __sb.Append(",O3: ");
      __sb.Append(O3== null ? "<null>" : O3.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }

  /// <summary>
  /// Argument struct that wraps the whole request in a single AddPartitionsRequest struct under
  /// field 1.
  /// </summary>
  [Serializable]
  internal class add_partitions_req_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private AddPartitionsRequest _request;

    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool request;
    }

    public AddPartitionsRequest Request
    {
      get
      {
        return _request;
      }
      set
      {
        __isset.request = true;
        this._request = value;
      }
    }

    public add_partitions_req_args() {
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
        {
            TField field;
            iprot.ReadStructBegin();
            while (true)
            {
                field = iprot.ReadFieldBegin();
                if (field.Type == Thrift.Protocol.TType.Stop) { 
                  break;
                }
                switch (field.ID)
                {
                  case 1:
                    if (field.Type == Thrift.Protocol.TType.Struct) {
                      // The request reads its own members from the stream; what it contains is
                      // decided by its own Read, not by this switch.
                      Request = new AddPartitionsRequest();
                      Request.Read(iprot);
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  default: 
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }
    

public void Write(Thrift.Protocol.TProtocol oprot) {
      TStruct struc = new TStruct("add_partitions_req_args");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      // A flagged but null Request is left out, so the written struct holds nothing but Stop.
      if (Request != null && __isset.request) {
        field.Name = "request";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        Request.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("add_partitions_req_args(");
      __sb.Append("Request: ");
      __sb.Append(Request== null ? "<null>" : Request.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }

  /// <summary>
  /// Result struct for the request-based call: slot 0 holds an AddPartitionsResult struct, with the
  /// same three exception slots and the same rule that Write sends at most one field.
  /// </summary>
  [Serializable]
  internal class add_partitions_req_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private AddPartitionsResult _success;
    private InvalidObjectException _o1;
    private AlreadyExistsException _o2;
    private MetaException _o3;

    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool success;
      public bool o1;
      public bool o2;
      public bool o3;
    }

    public AddPartitionsResult Success
    {
      get
      {
        return _success;
      }
      set
      {
        __isset.success = true;
        this._success = value;
      }
    }

    public InvalidObjectException O1
    {
      get
      {
        return _o1;
      }
      set
      {
        __isset.o1 = true;
        this._o1 = value;
      }
    }

    public AlreadyExistsException O2
    {
      get
      {
        return _o2;
      }
      set
      {
        __isset.o2 = true;
        this._o2 = value;
      }
    }

    public MetaException O3
    {
      get
      {
        return _o3;
      }
      set
      {
        __isset.o3 = true;
        this._o3 = value;
      }
    }

    public add_partitions_req_result() {
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
        {
            TField field;
            iprot.ReadStructBegin();
            while (true)
            {
                field = iprot.ReadFieldBegin();
                if (field.Type == Thrift.Protocol.TType.Stop) { 
                  break;
                }
                switch (field.ID)
                {
                  case 0:
                    if (field.Type == Thrift.Protocol.TType.Struct) {
                      // As in the other results, the instance is stored through the setter and
                      // then filled from the stream.
                      Success = new AddPartitionsResult();
                      Success.Read(iprot);
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  case 1:
                    if (field.Type == Thrift.Protocol.TType.Struct) {
                      O1 = new InvalidObjectException();
                      O1.Read(iprot);
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  case 2:
                    if (field.Type == Thrift.Protocol.TType.Struct) {
                      O2 = new AlreadyExistsException();
                      O2.Read(iprot);
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  case 3:
                    if (field.Type == Thrift.Protocol.TType.Struct) {
                      O3 = new MetaException();
                      O3.Read(iprot);
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  default: 
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }
    

/// <summary>
/// The write priority is Success, then O1, O2, O3. To send an exception from an instance that also
/// holds a Success value, __isset.success has to be cleared first.
/// </summary>
public void Write(Thrift.Protocol.TProtocol oprot) {
      TStruct struc = new TStruct("add_partitions_req_result");
      oprot.WriteStructBegin(struc);
      TField field = new TField();

      if (this.__isset.success) {
        if (Success != null) {
          field.Name = "Success";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 0;
          oprot.WriteFieldBegin(field);
          Success.Write(oprot);
          oprot.WriteFieldEnd();
        }
      } else if (this.__isset.o1) {
        if (O1 != null) {
          field.Name = "O1";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          O1.Write(oprot);
          oprot.WriteFieldEnd();
        }
      } else if (this.__isset.o2) {
        if (O2 != null) {
          field.Name = "O2";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          O2.Write(oprot);
          oprot.WriteFieldEnd();
        }
      } else if (this.__isset.o3) {
        if (O3 != null) {
          field.Name = "O3";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 3;
          oprot.WriteFieldBegin(field);
          O3.Write(oprot);
          oprot.WriteFieldEnd();
        }
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("add_partitions_req_result(");
      __sb.Append("Success: ");
      __sb.Append(Success== null ? "<null>" : Success.ToString());
      __sb.Append(",O1: ");
      __sb.Append(O1== null ? "<null>" : O1.ToString());
      __sb.Append(",O2: ");
      __sb.Append(O2== null ? "<null>" : O2.ToString());
      __sb.Append(",O3: ");
      __sb.Append(O3== null ? "<null>" : O3.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }

  /// <summary>
  /// Adds a fourth field, an EnvironmentContext struct under ID 4, to the append arguments; fields
  /// 1 to 3 are read and written exactly as in append_partition_args.
  /// </summary>
  [Serializable]
  internal class append_partition_with_environment_context_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    private string _db_name;
    private string _tbl_name;
    private System.Collections.Generic.List<string> _part_vals;
    /// <summary>
    /// Left null, the context is simply not written, just like the other unset fields.
    /// </summary>
    private EnvironmentContext _environment_context;

    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool db_name;
      public bool tbl_name;
      public bool part_vals;
      public bool environment_context;
    }

    public string Db_name
    {
      get
      {
        return _db_name;
      }
      set
      {
        __isset.db_name = true;
        this._db_name = value;
      }
    }

    public string Tbl_name
    {
      get
      {
        return _tbl_name;
      }
      set
      {
        __isset.tbl_name = true;
        this._tbl_name = value;
      }
    }

    public System.Collections.Generic.List<string> Part_vals
    {
      get
      {
        return _part_vals;
      }
      set
      {
        __isset.part_vals = true;
        this._part_vals = value;
      }
    }

    public EnvironmentContext Environment_context
    {
      get
      {
        return _environment_context;
      }
      set
      {
        __isset.environment_context = true;
        this._environment_context = value;
      }
    }

    public append_partition_with_environment_context_args() {
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
        {
            TField field;
            iprot.ReadStructBegin();
            while (true)
            {
                field = iprot.ReadFieldBegin();
                if (field.Type == Thrift.Protocol.TType.Stop) { 
                  break;
                }
                switch (field.ID)
                {
                  case 1:
                    if (field.Type == Thrift.Protocol.TType.String) {
                      Db_name = iprot.ReadString();
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  case 2:
                    if (field.Type == Thrift.Protocol.TType.String) {
                      Tbl_name = iprot.ReadString();
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  case 3:
                    if (field.Type == Thrift.Protocol.TType.List) {
                      {
                        Part_vals = new System.Collections.Generic.List<string>();
                        TList _list9 = iprot.ReadListBegin();
                        for( int _i10 = 0; _i10 < _list9.Count; ++_i10)
                        {
                          string _elem11 = null;
                          _elem11 = iprot.ReadString();
                          Part_vals.Add(_elem11);
                        }
                        iprot.ReadListEnd();
                      }
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  case 4:
                    // Field 4 must arrive as a struct; the context then reads its own members from
                    // the stream.
                    if (field.Type == Thrift.Protocol.TType.Struct) {
                      Environment_context = new EnvironmentContext();
                      Environment_context.Read(iprot);
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  default: 
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    break;
                }
                iprot.ReadFieldEnd();
            }
            iprot.ReadStructEnd();
        }
    

public void Write(Thrift.Protocol.TProtocol oprot) {
      TStruct struc = new TStruct("append_partition_with_environment_context_args");
      oprot.WriteStructBegin(struc);
      TField field = new TField();
      if (Db_name != null && __isset.db_name) {
        field.Name = "db_name";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Db_name);
        oprot.WriteFieldEnd();
      }
      if (Tbl_name != null && __isset.tbl_name) {
        field.Name = "tbl_name";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Tbl_name);
        oprot.WriteFieldEnd();
      }
      if (Part_vals != null && __isset.part_vals) {
        field.Name = "part_vals";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        {
          oprot.WriteListBegin(new TList(Thrift.Protocol.TType.String, Part_vals.Count));
          foreach (string _iter12 in Part_vals)
          {
            oprot.WriteString(_iter12);
          }
          oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
      }
      // The context is written last, after the list, in ascending ID order; Read does not depend
      // on that order because it dispatches by ID.
      if (Environment_context != null && __isset.environment_context) {
        field.Name = "environment_context";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        Environment_context.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Environment_context prints &lt;null&gt; when it is absent, while null names or a null list
    /// append nothing after their labels.
    /// </summary>
    public override string ToString() {
      System.Text.StringBuilder __sb = new System.Text.StringBuilder("append_partition_with_environment_context_args(");
      __sb.Append("Db_name: ");
      __sb.Append(Db_name);
      __sb.Append(",Tbl_name: ");
      __sb.Append(Tbl_name);
      __sb.Append(",Part_vals: ");
      __sb.Append(Part_vals);
      __sb.Append(",Environment_context: ");
      __sb.Append(Environment_context== null ? "<null>" : Environment_context.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }

  [Serializable]
  internal partial class append_partition_with_environment_context_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
  {
    /// <summary>
    /// Return slot and three exception slots for the context-aware append call, each paired with a
    /// flag that its setter raises.
    /// </summary>
    private Partition _success;
    private InvalidObjectException _o1;
    private AlreadyExistsException _o2;
    private MetaException _o3;

    public Isset __isset;

    public Partition Success
    {
      get
      {
        return _success;
      }
      set
      {
        __isset.success = true;
        this._success = value;
      }
    }

    public InvalidObjectException O1
    {
      get
      {
        return _o1;
      }
      set
      {
        __isset.o1 = true;
        this._o1 = value;
      }
    }

    public AlreadyExistsException O2
    {
      get
      {
        return _o2;
      }
      set
      {
        __isset.o2 = true;
        this._o2 = value;
      }
    }

    public MetaException O3
    {
      get
      {
        return _o3;
      }
      set
      {
        __isset.o3 = true;
        this._o3 = value;
      }
    }

    public append_partition_with_environment_context_result() {
    }

    /// <summary>
    /// Applies the same ID-to-type rules as append_partition_result, so both result classes accept
    /// identical streams.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
        {
            TField field;
            iprot.ReadStructBegin();
            while (true)
            {
                field = iprot.ReadFieldBegin();
                if (field.Type == Thrift.Protocol.TType.Stop) { 
                  break;
                }
                switch (field.ID)
                {
                  case 0:
                    if (field.Type == Thrift.Protocol.TType.Struct) {
                      // Success is replaced on each occurrence of field 0, so a repeated field
                      // leaves only the last Partition.
                      Success = new Partition();
                      Success.Read(iprot);
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  case 1:
                    if (field.Type == Thrift.Protocol.TType.Struct) {
                      O1 = new InvalidObjectException();
                      O1.Read(iprot);
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  case 2:
                    if (field.Type == Thrift.Protocol.TType.Struct) {
                      // ID 2 maps to AlreadyExistsException and ID 3 to MetaException in every
                      // result class here; changing an ID on one side breaks decoding on the
                      // other, because Read switches on it.
                      O2 = new AlreadyExistsException();
                      O2.Read(iprot);
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  case 3:
                    if (field.Type == Thrift.Protocol.TType.Struct) {
                      O3 = new MetaException();
                      O3.Read(iprot);
                    } else { 
                      Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                  default: 
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    break;
                }
                iprot.ReadFieldEnd();
            }
            // Once Stop has been seen, the struct is closed. Slots that never appeared keep the
            // values and flags they had before the call, so a reused instance can carry earlier
            // results.
            iprot.ReadStructEnd();
        }
  }
}
