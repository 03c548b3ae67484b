/*
 * Issues blocking remote calls for partition operations of a metastore service, one request and
 * one reply at a time over a shared pair of protocols. Each public operation X calls send_X and
 * then recv_X, in that order, on the same client. send_X writes a Call message whose header
 * carries the operation name and the seqid_ field, serializes a matching args struct, ends the
 * message and flushes. recv_X reads one reply from iprot_, rethrows a server application error,
 * and otherwise decodes the matching result struct into a return value or a thrown exception.
 * Replies are taken from iprot_ in the order they arrive, so two calls on one client must not
 * overlap.
 */
using System.Collections.Generic;

internal partial class ThriftHiveMetastore {
  internal partial class Client : FacebookService.Client, Iface {

    /// <summary>
    /// Decodes the reply to an add_partition request sent just before. The reply's name and
    /// sequence id, held in msg, are never compared with the request, so this must run directly
    /// after its own send on the same client or it would consume another call's reply.
    /// </summary>
    public Partition recv_add_partition() 
    {
      // The header is read first so that its Type can tell an error frame from a normal reply
      // before any body bytes are parsed.
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      // An Exception-type message carries a TApplicationException body, not a result struct, so
      // parsing it as add_partition_result would read the stream wrongly.
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        // The message is closed before throwing so the input protocol is left at the start of the
        // next message and the client stays usable after a server-side error.
        iprot_.ReadMessageEnd();
        throw x;
      }
      // A new result struct is created per reply; Read sets the __isset flag of each field that is
      // present on the wire, and the checks below rely only on those flags.
      add_partition_result result = new add_partition_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      // Fields are tested in a fixed order: success, then o1, o2 and o3. If a reply ever set more
      // than one, the earliest in this order decides the outcome and the rest are ignored.
      if (result.__isset.success) {
        return result.Success;
      }
      // Each oN is a declared service exception that travels as data inside the result struct;
      // throwing it here lets the caller catch it as if the server had thrown it directly.
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      if (result.__isset.o3) {
        throw result.O3;
      }
      // Reached only when none of success, o1, o2 or o3 is flagged, for example when the reply
      // struct is empty; MissingResult marks an answer that carries neither a value nor a declared
      // error.
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "add_partition failed: unknown result");
    }

    /// <summary>
    /// A blocking round trip: the send step writes and flushes the request, the recv step waits for
    /// and decodes the reply, and an exception from either step reaches the caller unchanged.
    /// </summary>
    public Partition add_partition_with_environment_context(Partition new_part, EnvironmentContext environment_context) {
      send_add_partition_with_environment_context(new_part, environment_context);
      return recv_add_partition_with_environment_context();
    }

    /// <summary>
    /// Writes one Call message whose header names the remote operation and carries seqid_ as it
    /// stands at this moment; the args struct is serialized between WriteMessageBegin and
    /// WriteMessageEnd, so the header always precedes the arguments on the wire.
    /// </summary>
    public void send_add_partition_with_environment_context(Partition new_part, EnvironmentContext environment_context) {
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("add_partition_with_environment_context", Thrift.Protocol.TMessageType.Call, seqid_));
      add_partition_with_environment_context_args args = new add_partition_with_environment_context_args();
      // No argument is checked for null here; how a null new_part or environment_context is
      // encoded is left entirely to args.Write.
      args.New_part = new_part;
      args.Environment_context = environment_context;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      // Flushing pushes the buffered request out through the transport; without it a buffered
      // transport could hold the bytes back and the following recv would wait for a reply to a
      // request the server never got.
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Same decoding sequence as recv_add_partition, but the body is read as
    /// add_partition_with_environment_context_result, whose fields must match the layout of this
    /// operation's reply.
    /// </summary>
    public Partition recv_add_partition_with_environment_context() 
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      add_partition_with_environment_context_result result = new add_partition_with_environment_context_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      if (result.__isset.o3) {
        throw result.O3;
      }
      // The message names the operation, so a MissingResult error can be traced back to the call
      // that produced it.
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "add_partition_with_environment_context failed: unknown result");
    }

    /// <summary>
    /// Sends the whole list in a single request and returns the int the server supplies; an empty
    /// list is still sent, and the reply alone decides the result.
    /// </summary>
    public int add_partitions(List<Partition> new_parts) {
      send_add_partitions(new_parts);
      return recv_add_partitions();
    }

    public void send_add_partitions(List<Partition> new_parts) {
      // The operation name string in the header is what the server dispatches on, so it must match
      // the remote operation name exactly.
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("add_partitions", Thrift.Protocol.TMessageType.Call, seqid_));
      add_partitions_args args = new add_partitions_args();
      args.New_parts = new_parts;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public int recv_add_partitions() 
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      add_partitions_result result = new add_partitions_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      // For a value type such as int, the __isset flag is what separates a real 0 from an absent
      // value: a returned 0 is flagged as set and returned here, not treated as missing.
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      if (result.__isset.o3) {
        throw result.O3;
      }
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "add_partitions failed: unknown result");
    }

    /// <summary>
    /// Identifies the target partition by a list of values rather than a single name; the list is
    /// sent as given, in its current order.
    /// </summary>
    public Partition append_partition(string db_name, string tbl_name, List<string> part_vals) {
      send_append_partition(db_name, tbl_name, part_vals);
      return recv_append_partition();
    }

    public void send_append_partition(string db_name, string tbl_name, List<string> part_vals) {
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("append_partition", Thrift.Protocol.TMessageType.Call, seqid_));
      append_partition_args args = new append_partition_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      // part_vals is serialized in its list order, so the values must be in the order the remote
      // table's partition keys expect.
      args.Part_vals = part_vals;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public Partition recv_append_partition() 
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      append_partition_result result = new append_partition_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      // Same three declared exceptions, o1 through o3, as the add readers, checked in the same
      // order after success.
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      if (result.__isset.o3) {
        throw result.O3;
      }
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "append_partition failed: unknown result");
    }

    /// <summary>
    /// Request and response form: every input travels inside one AddPartitionsRequest and the reply
    /// comes back as one AddPartitionsResult, so this stub stays one struct in and one struct out
    /// whatever the request holds.
    /// </summary>
    public AddPartitionsResult add_partitions_req(AddPartitionsRequest request) {
      send_add_partitions_req(request);
      return recv_add_partitions_req();
    }

    public void send_add_partitions_req(AddPartitionsRequest request) {
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("add_partitions_req", Thrift.Protocol.TMessageType.Call, seqid_));
      add_partitions_req_args args = new add_partitions_req_args();
      args.Request = request;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public AddPartitionsResult recv_add_partitions_req() 
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      // The result type differs from add_partitions: here success is a whole AddPartitionsResult
      // struct, not an int count.
      add_partitions_req_result result = new add_partitions_req_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      if (result.__isset.o3) {
        throw result.O3;
      }
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "add_partitions_req failed: unknown result");
    }

    /// <summary>
    /// Combines the value-list form of append with an EnvironmentContext; all four arguments go
    /// into one args struct and are written as one message.
    /// </summary>
    public Partition append_partition_with_environment_context(string db_name, string tbl_name, List<string> part_vals, EnvironmentContext environment_context) {
      send_append_partition_with_environment_context(db_name, tbl_name, part_vals, environment_context);
      return recv_append_partition_with_environment_context();
    }

    public void send_append_partition_with_environment_context(string db_name, string tbl_name, List<string> part_vals, EnvironmentContext environment_context) {
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("append_partition_with_environment_context", Thrift.Protocol.TMessageType.Call, seqid_));
      append_partition_with_environment_context_args args = new append_partition_with_environment_context_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Part_vals = part_vals;
      // environment_context is set last, but field order on the wire is fixed by args.Write, not
      // by the order of these assignments.
      args.Environment_context = environment_context;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public Partition recv_append_partition_with_environment_context() 
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      append_partition_with_environment_context_result result = new append_partition_with_environment_context_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      if (result.__isset.o3) {
        throw result.O3;
      }
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "append_partition_with_environment_context failed: unknown result");
    }

    /// <summary>
    /// Variant of append that names the partition with a single part_name string instead of a list
    /// of values.
    /// </summary>
    public Partition append_partition_by_name(string db_name, string tbl_name, string part_name) {
      send_append_partition_by_name(db_name, tbl_name, part_name);
      return recv_append_partition_by_name();
    }

    public void send_append_partition_by_name(string db_name, string tbl_name, string part_name) {
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("append_partition_by_name", Thrift.Protocol.TMessageType.Call, seqid_));
      append_partition_by_name_args args = new append_partition_by_name_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Part_name = part_name;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Decoding mirrors recv_append_partition, with the result struct for the by-name operation and
    /// the same success, o1, o2, o3 order.
    /// </summary>
    public Partition recv_append_partition_by_name() 
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      append_partition_by_name_result result = new append_partition_by_name_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      if (result.__isset.o3) {
        throw result.O3;
      }
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "append_partition_by_name failed: unknown result");
    }

    /// <summary>
    /// By-name append with an EnvironmentContext; the four arguments are sent unchanged and not
    /// validated by the client.
    /// </summary>
    public Partition append_partition_by_name_with_environment_context(string db_name, string tbl_name, string part_name, EnvironmentContext environment_context) {
      send_append_partition_by_name_with_environment_context(db_name, tbl_name, part_name, environment_context);
      return recv_append_partition_by_name_with_environment_context();
    }

    public void send_append_partition_by_name_with_environment_context(string db_name, string tbl_name, string part_name, EnvironmentContext environment_context) {
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("append_partition_by_name_with_environment_context", Thrift.Protocol.TMessageType.Call, seqid_));
      append_partition_by_name_with_environment_context_args args = new append_partition_by_name_with_environment_context_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Part_name = part_name;
      args.Environment_context = environment_context;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Reply handling is the same as the other append readers; only the result struct type and the
    /// name in the MissingResult message differ.
    /// </summary>
    public Partition recv_append_partition_by_name_with_environment_context() 
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      append_partition_by_name_with_environment_context_result result = new append_partition_by_name_with_environment_context_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      if (result.__isset.o3) {
        throw result.O3;
      }
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "append_partition_by_name_with_environment_context failed: unknown result");
    }

    /// <summary>
    /// Returns the server's bool for a drop by value list; deleteData is sent as a plain field next
    /// to the lookup keys.
    /// </summary>
    public bool drop_partition(string db_name, string tbl_name, List<string> part_vals, bool deleteData) {
      send_drop_partition(db_name, tbl_name, part_vals, deleteData);
      return recv_drop_partition();
    }

    public void send_drop_partition(string db_name, string tbl_name, List<string> part_vals, bool deleteData) {
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("drop_partition", Thrift.Protocol.TMessageType.Call, seqid_));
      drop_partition_args args = new drop_partition_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Part_vals = part_vals;
      args.DeleteData = deleteData;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Unlike the add and append readers, this one checks only o1 and o2, because its result struct
    /// carries two declared exceptions; any other reply without success ends in MissingResult.
    /// </summary>
    public bool recv_drop_partition() 
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      drop_partition_result result = new drop_partition_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      // A success value of false is still flagged as set and is returned as false; only a reply
      // that lacks the success field falls through to the exception checks.
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "drop_partition failed: unknown result");
    }

    /// <summary>
    /// Drop by value list with an EnvironmentContext; the five arguments form one args struct and
    /// one Call message.
    /// </summary>
    public bool drop_partition_with_environment_context(string db_name, string tbl_name, List<string> part_vals, bool deleteData, EnvironmentContext environment_context) {
      send_drop_partition_with_environment_context(db_name, tbl_name, part_vals, deleteData, environment_context);
      return recv_drop_partition_with_environment_context();
    }

    public void send_drop_partition_with_environment_context(string db_name, string tbl_name, List<string> part_vals, bool deleteData, EnvironmentContext environment_context) {
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("drop_partition_with_environment_context", Thrift.Protocol.TMessageType.Call, seqid_));
      drop_partition_with_environment_context_args args = new drop_partition_with_environment_context_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Part_vals = part_vals;
      args.DeleteData = deleteData;
      args.Environment_context = environment_context;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Two declared exceptions as in recv_drop_partition; a false success is returned, not treated
    /// as missing.
    /// </summary>
    public bool recv_drop_partition_with_environment_context() 
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      drop_partition_with_environment_context_result result = new drop_partition_with_environment_context_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "drop_partition_with_environment_context failed: unknown result");
    }

    /// <summary>
    /// Drop that names the partition by a part_name string; deleteData rides along in the same
    /// request.
    /// </summary>
    public bool drop_partition_by_name(string db_name, string tbl_name, string part_name, bool deleteData) {
      send_drop_partition_by_name(db_name, tbl_name, part_name, deleteData);
      return recv_drop_partition_by_name();
    }

    public void send_drop_partition_by_name(string db_name, string tbl_name, string part_name, bool deleteData) {
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("drop_partition_by_name", Thrift.Protocol.TMessageType.Call, seqid_));
      drop_partition_by_name_args args = new drop_partition_by_name_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Part_name = part_name;
      args.DeleteData = deleteData;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Same decoding as the other drop readers, checking success, then o1, then o2.
    /// </summary>
    public bool recv_drop_partition_by_name() 
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      drop_partition_by_name_result result = new drop_partition_by_name_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "drop_partition_by_name failed: unknown result");
    }

    /// <summary>
    /// By-name drop with an EnvironmentContext; five arguments are sent as given, without
    /// client-side checks.
    /// </summary>
    public bool drop_partition_by_name_with_environment_context(string db_name, string tbl_name, string part_name, bool deleteData, EnvironmentContext environment_context) {
      send_drop_partition_by_name_with_environment_context(db_name, tbl_name, part_name, deleteData, environment_context);
      return recv_drop_partition_by_name_with_environment_context();
    }

    public void send_drop_partition_by_name_with_environment_context(string db_name, string tbl_name, string part_name, bool deleteData, EnvironmentContext environment_context) {
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("drop_partition_by_name_with_environment_context", Thrift.Protocol.TMessageType.Call, seqid_));
      drop_partition_by_name_with_environment_context_args args = new drop_partition_by_name_with_environment_context_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Part_name = part_name;
      args.DeleteData = deleteData;
      args.Environment_context = environment_context;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Reads the bool reply of the by-name drop with context; the order of checks matches the other
    /// drop readers.
    /// </summary>
    public bool recv_drop_partition_by_name_with_environment_context() 
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      drop_partition_by_name_with_environment_context_result result = new drop_partition_by_name_with_environment_context_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "drop_partition_by_name_with_environment_context failed: unknown result");
    }

    /// <summary>
    /// Request and response form of drop: a single DropPartitionsRequest goes out and a
    /// DropPartitionsResult struct comes back.
    /// </summary>
    public DropPartitionsResult drop_partitions_req(DropPartitionsRequest req) {
      send_drop_partitions_req(req);
      return recv_drop_partitions_req();
    }

    public void send_drop_partitions_req(DropPartitionsRequest req) {
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("drop_partitions_req", Thrift.Protocol.TMessageType.Call, seqid_));
      drop_partitions_req_args args = new drop_partitions_req_args();
      args.Req = req;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Success here is a struct, so a set flag returns it; the two declared exceptions follow in
    /// order o1, o2.
    /// </summary>
    public DropPartitionsResult recv_drop_partitions_req() 
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      drop_partitions_req_result result = new drop_partitions_req_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "drop_partitions_req failed: unknown result");
    }

    /// <summary>
    /// Fetches one partition by its list of values; the three arguments are sent as given and the
    /// reply decides whether a Partition or an exception results.
    /// </summary>
    public Partition get_partition(string db_name, string tbl_name, List<string> part_vals) {
      send_get_partition(db_name, tbl_name, part_vals);
      return recv_get_partition();
    }

    public void send_get_partition(string db_name, string tbl_name, List<string> part_vals) {
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("get_partition", Thrift.Protocol.TMessageType.Call, seqid_));
      get_partition_args args = new get_partition_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Part_vals = part_vals;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public Partition recv_get_partition() 
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      // Two declared exceptions, o1 and o2, are checked after success; a reply with none of the
      // three ends in MissingResult.
      get_partition_result result = new get_partition_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "get_partition failed: unknown result");
    }

    /// <summary>
    /// Passes the partitionSpecs map unchanged, together with a source and a destination, each
    /// given as a database plus a table name: five values in all.
    /// </summary>
    public Partition exchange_partition(Dictionary<string, string> partitionSpecs, string source_db, string source_table_name, string dest_db, string dest_table_name) {
      send_exchange_partition(partitionSpecs, source_db, source_table_name, dest_db, dest_table_name);
      return recv_exchange_partition();
    }

    public void send_exchange_partition(Dictionary<string, string> partitionSpecs, string source_db, string source_table_name, string dest_db, string dest_table_name) {
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("exchange_partition", Thrift.Protocol.TMessageType.Call, seqid_));
      exchange_partition_args args = new exchange_partition_args();
      // The dictionary is handed to args as is; its entries are written by args.Write, and the
      // client does not inspect or check them.
      args.PartitionSpecs = partitionSpecs;
      args.Source_db = source_db;
      args.Source_table_name = source_table_name;
      args.Dest_db = dest_db;
      args.Dest_table_name = dest_table_name;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public Partition recv_exchange_partition() 
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      exchange_partition_result result = new exchange_partition_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      if (result.__isset.o3) {
        throw result.O3;
      }
      // exchange_partition has four declared exceptions, so o4 is checked last, after o1 to o3.
      if (result.__isset.o4) {
        throw result.O4;
      }
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "exchange_partition failed: unknown result");
    }

    /// <summary>
    /// Lookup by value list that also carries user_name and group_names; the client sends these
    /// unchanged next to the keys and checks nothing itself.
    /// </summary>
    public Partition get_partition_with_auth(string db_name, string tbl_name, List<string> part_vals, string user_name, List<string> group_names) {
      send_get_partition_with_auth(db_name, tbl_name, part_vals, user_name, group_names);
      return recv_get_partition_with_auth();
    }

    public void send_get_partition_with_auth(string db_name, string tbl_name, List<string> part_vals, string user_name, List<string> group_names) {
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("get_partition_with_auth", Thrift.Protocol.TMessageType.Call, seqid_));
      get_partition_with_auth_args args = new get_partition_with_auth_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Part_vals = part_vals;
      args.User_name = user_name;
      // group_names is passed as given; a null or empty list is written however args.Write encodes
      // it.
      args.Group_names = group_names;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public Partition recv_get_partition_with_auth() 
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      get_partition_with_auth_result result = new get_partition_with_auth_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      // A set success flag returns the Partition; otherwise o1, then o2, then MissingResult.
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "get_partition_with_auth failed: unknown result");
    }

    /// <summary>
    /// Fetches one partition named by the part_name string rather than by a list of values.
    /// </summary>
    public Partition get_partition_by_name(string db_name, string tbl_name, string part_name) {
      send_get_partition_by_name(db_name, tbl_name, part_name);
      return recv_get_partition_by_name();
    }

    public void send_get_partition_by_name(string db_name, string tbl_name, string part_name) {
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("get_partition_by_name", Thrift.Protocol.TMessageType.Call, seqid_));
      get_partition_by_name_args args = new get_partition_by_name_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Part_name = part_name;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public Partition recv_get_partition_by_name() 
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      get_partition_by_name_result result = new get_partition_by_name_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      // Same order of checks as recv_get_partition: success, o1, o2, and MissingResult when none
      // is set.
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "get_partition_by_name failed: unknown result");
    }

    /// <summary>
    /// max_parts is a short, so any limit a caller passes must fit in the range -32768 to 32767; it
    /// is sent as is, and the server decides what the number means.
    /// </summary>
    public List<Partition> get_partitions(string db_name, string tbl_name, short max_parts) {
      send_get_partitions(db_name, tbl_name, max_parts);
      return recv_get_partitions();
    }

    public void send_get_partitions(string db_name, string tbl_name, short max_parts) {
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("get_partitions", Thrift.Protocol.TMessageType.Call, seqid_));
      get_partitions_args args = new get_partitions_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Max_parts = max_parts;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// A list field that is present on the wire, even one with zero elements, sets the success flag
    /// and is returned as a list; MissingResult is thrown only when the field is absent.
    /// </summary>
    public List<Partition> recv_get_partitions() 
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      get_partitions_result result = new get_partitions_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "get_partitions failed: unknown result");
    }

    /// <summary>
    /// Combines the limited listing of get_partitions with user_name and group_names; all five
    /// values are sent in one request.
    /// </summary>
    public List<Partition> get_partitions_with_auth(string db_name, string tbl_name, short max_parts, string user_name, List<string> group_names) {
      send_get_partitions_with_auth(db_name, tbl_name, max_parts, user_name, group_names);
      return recv_get_partitions_with_auth();
    }

    public void send_get_partitions_with_auth(string db_name, string tbl_name, short max_parts, string user_name, List<string> group_names) {
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("get_partitions_with_auth", Thrift.Protocol.TMessageType.Call, seqid_));
      get_partitions_with_auth_args args = new get_partitions_with_auth_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Max_parts = max_parts;
      args.User_name = user_name;
      args.Group_names = group_names;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Decoding follows recv_get_partitions, with the result struct of the authorized listing and
    /// two declared exceptions.
    /// </summary>
    public List<Partition> recv_get_partitions_with_auth() 
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      get_partitions_with_auth_result result = new get_partitions_with_auth_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "get_partitions_with_auth failed: unknown result");
    }

    /// <summary>
    /// Returns only partition names as strings, limited by the same short max_parts as
    /// get_partitions; the reply is read by recv_get_partition_names after the send completes.
    /// </summary>
    public List<string> get_partition_names(string db_name, string tbl_name, short max_parts) {
      send_get_partition_names(db_name, tbl_name, max_parts);
      return recv_get_partition_names();
    }

    /// <summary>
    /// Like every send step, this writes the header with seqid_, the three arguments and the end
    /// marker, then flushes so that the paired recv can get its reply.
    /// </summary>
    public void send_get_partition_names(string db_name, string tbl_name, short max_parts) {
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("get_partition_names", Thrift.Protocol.TMessageType.Call, seqid_));
      get_partition_names_args args = new get_partition_names_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Max_parts = max_parts;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }
  }
}
