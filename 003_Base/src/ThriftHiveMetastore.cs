/*
 * Synchronous client stubs for remote partition, configuration and index operations, built on the
 * Thrift protocol classes. Each public operation pairs a send_ method with a recv_ method. The
 * send_ method opens a Call message named after the operation, copies the parameters into a
 * generated args struct, writes it to oprot_ and flushes. The recv_ method reads the reply from
 * iprot_: an application-error message is read and thrown, and otherwise a result struct's set
 * flags decide whether a value is returned or a declared exception is thrown. All calls share the
 * inherited oprot_, iprot_ and seqid_, so each recv_ must read its own reply before another
 * request is started on the same protocols.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

internal partial class ThriftHiveMetastore
{
    internal partial class Client : FacebookService.Client, ThriftHiveMetastore.Iface
    {
    /// <summary>
    /// Reads the reply to an earlier get_partition_names request on this client. Only one declared
    /// exception, O2, is tested before falling through to MissingResult.
    /// </summary>
    public List<string> recv_get_partition_names()
    {
    // Only the header's type is used here, to tell a server-side application error apart from a
    // normal reply.
    TMessage msg = iprot_.ReadMessageBegin();
    if (msg.Type == TMessageType.Exception) {
      TApplicationException x = TApplicationException.Read(iprot_);
      // The error message is ended before the throw so the input protocol has consumed it
      // completely and a later reply starts at a message boundary.
      iprot_.ReadMessageEnd();
      throw x;
    }
    // A fresh result struct per reply means no __isset flag can carry over from an earlier call.
    get_partition_names_result result = new get_partition_names_result();
    result.Read(iprot_);
    iprot_.ReadMessageEnd();
    // Success is tested before any exception flag, so a reply that set both would return the
    // value.
    if (result.__isset.success) {
      return result.Success;
    }
    if (result.__isset.o2) {
      throw result.O2;
    }
    // Reached when the reply decoded cleanly but had neither a value nor one of the exceptions
    // tested above, so the caller still gets an exception rather than a default value.
    throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "get_partition_names failed: unknown result");
    }

    /// <summary>
    /// Blocking round trip: the request is written and flushed, and this thread then waits in
    /// recv_get_partitions_ps for the reply. max_parts is a 16-bit short passed through unchecked,
    /// so 100 arrives as 100 and a negative value is sent unchanged.
    /// </summary>
    public List<Partition> get_partitions_ps(string db_name, string tbl_name, List<string> part_vals, short max_parts)
    {
      send_get_partitions_ps(db_name, tbl_name, part_vals, max_parts);
      return recv_get_partitions_ps();
    }
    /// <summary>
    /// Writes one complete Call message: the header with the operation name and the current seqid_,
    /// the args struct, then the message end.
    /// </summary>
    public void send_get_partitions_ps(string db_name, string tbl_name, List<string> part_vals, short max_parts)
    {
      // The operation name string is what the server dispatches on, so it has to match the
      // server's method name exactly.
      oprot_.WriteMessageBegin(new TMessage("get_partitions_ps", TMessageType.Call, seqid_));
      // Each call builds its own args struct, so values from a previous request are never re-sent.
      get_partitions_ps_args args = new get_partitions_ps_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Part_vals = part_vals;
      args.Max_parts = max_parts;
      // Write serializes the fields assigned just above onto the output protocol; a field left
      // unassigned keeps the struct's default.
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      // The flush pushes buffered bytes onto the wire; until it runs, a buffered transport may
      // hold the request while recv_ waits for a reply.
      oprot_.Transport.Flush();
    }
    /// <summary>
    /// Declared exceptions are tested in the fixed order O1 then O2 after Success, so when several
    /// flags are set, the earliest in that order wins.
    /// </summary>
    public List<Partition> recv_get_partitions_ps()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      get_partitions_ps_result result = new get_partitions_ps_result();
      result.Read(iprot_);
      // The message is ended before any flag is inspected, so every outcome below leaves the input
      // positioned after this reply.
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
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "get_partitions_ps failed: unknown result");
    }

    /// <summary>
    /// Adds user_name and group_names to the same request shape as get_partitions_ps. Reply
    /// handling is identical, returning the partition list or throwing O1 or O2.
    /// </summary>
    public List<Partition> get_partitions_ps_with_auth(string db_name, string tbl_name, List<string> part_vals, short max_parts, string user_name, List<string> group_names)
    {
      send_get_partitions_ps_with_auth(db_name, tbl_name, part_vals, max_parts, user_name, group_names);
      return recv_get_partitions_ps_with_auth();
    }
    /// <summary>
    /// The two extra fields are copied as given; any null list or name is handed to Write
    /// unchanged.
    /// </summary>
    public void send_get_partitions_ps_with_auth(string db_name, string tbl_name, List<string> part_vals, short max_parts, string user_name, List<string> group_names)
    {
      oprot_.WriteMessageBegin(new TMessage("get_partitions_ps_with_auth", TMessageType.Call, seqid_));
      get_partitions_ps_with_auth_args args = new get_partitions_ps_with_auth_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Part_vals = part_vals;
      args.Max_parts = max_parts;
      args.User_name = user_name;
      args.Group_names = group_names;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }
    /// <summary>
    /// Same decision order as recv_get_partitions_ps: application error, then Success, O1, O2, and
    /// finally MissingResult.
    /// </summary>
    public List<Partition> recv_get_partitions_ps_with_auth()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      get_partitions_ps_with_auth_result result = new get_partitions_ps_with_auth_result();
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
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "get_partitions_ps_with_auth failed: unknown result");
    }

    /// <summary>
    /// Returns partition names as strings rather than Partition objects, using the same part_vals
    /// and max_parts inputs as get_partitions_ps.
    /// </summary>
    public List<string> get_partition_names_ps(string db_name, string tbl_name, List<string> part_vals, short max_parts)
    {
      send_get_partition_names_ps(db_name, tbl_name, part_vals, max_parts);
      return recv_get_partition_names_ps();
    }
    /// <summary>
    /// The request layout matches send_get_partitions_ps field for field; only the operation name
    /// and args type differ.
    /// </summary>
    public void send_get_partition_names_ps(string db_name, string tbl_name, List<string> part_vals, short max_parts)
    {
      oprot_.WriteMessageBegin(new TMessage("get_partition_names_ps", TMessageType.Call, seqid_));
      get_partition_names_ps_args args = new get_partition_names_ps_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Part_vals = part_vals;
      args.Max_parts = max_parts;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }
    /// <summary>
    /// If the reply sets neither Success nor an exception flag, the caller receives MissingResult
    /// naming get_partition_names_ps.
    /// </summary>
    public List<string> recv_get_partition_names_ps()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      get_partition_names_ps_result result = new get_partition_names_ps_result();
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
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "get_partition_names_ps failed: unknown result");
    }

    /// <summary>
    /// Selects partitions by a filter string that is sent verbatim; the client does no parsing or
    /// validation of it.
    /// </summary>
    public List<Partition> get_partitions_by_filter(string db_name, string tbl_name, string filter, short max_parts)
    {
      send_get_partitions_by_filter(db_name, tbl_name, filter, max_parts);
      return recv_get_partitions_by_filter();
    }
    /// <summary>
    /// The filter is the only field that differs from the part_vals-based requests; max_parts is
    /// still a short.
    /// </summary>
    public void send_get_partitions_by_filter(string db_name, string tbl_name, string filter, short max_parts)
    {
      oprot_.WriteMessageBegin(new TMessage("get_partitions_by_filter", TMessageType.Call, seqid_));
      get_partitions_by_filter_args args = new get_partitions_by_filter_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Filter = filter;
      args.Max_parts = max_parts;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }
    /// <summary>
    /// The outcomes are a partition list, O1, O2, an application exception, or MissingResult.
    /// </summary>
    public List<Partition> recv_get_partitions_by_filter()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      get_partitions_by_filter_result result = new get_partitions_by_filter_result();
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
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "get_partitions_by_filter failed: unknown result");
    }

    /// <summary>
    /// Takes a single request object and returns a single result object, so every input and output
    /// field travels inside those two types.
    /// </summary>
    public PartitionsByExprResult get_partitions_by_expr(PartitionsByExprRequest req)
    {
      send_get_partitions_by_expr(req);
      return recv_get_partitions_by_expr();
    }
    /// <summary>
    /// Only the Req field is set; the whole request object is serialized by args.Write.
    /// </summary>
    public void send_get_partitions_by_expr(PartitionsByExprRequest req)
    {
      oprot_.WriteMessageBegin(new TMessage("get_partitions_by_expr", TMessageType.Call, seqid_));
      get_partitions_by_expr_args args = new get_partitions_by_expr_args();
      args.Req = req;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }
    /// <summary>
    /// Returns the PartitionsByExprResult exactly as decoded; the client does not inspect its
    /// contents.
    /// </summary>
    public PartitionsByExprResult recv_get_partitions_by_expr()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      get_partitions_by_expr_result result = new get_partitions_by_expr_result();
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
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "get_partitions_by_expr failed: unknown result");
    }

    /// <summary>
    /// Fetches partitions for an explicit list of names; the list is forwarded as given.
    /// </summary>
    public List<Partition> get_partitions_by_names(string db_name, string tbl_name, List<string> names)
    {
      send_get_partitions_by_names(db_name, tbl_name, names);
      return recv_get_partitions_by_names();
    }
    public void send_get_partitions_by_names(string db_name, string tbl_name, List<string> names)
    {
      oprot_.WriteMessageBegin(new TMessage("get_partitions_by_names", TMessageType.Call, seqid_));
      get_partitions_by_names_args args = new get_partitions_by_names_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Names = names;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }
    /// <summary>
    /// An empty name list is still a normal request, and the reply is handled by the same Success,
    /// O1, O2 checks.
    /// </summary>
    public List<Partition> recv_get_partitions_by_names()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      get_partitions_by_names_result result = new get_partitions_by_names_result();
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
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "get_partitions_by_names failed: unknown result");
    }

    /// <summary>
    /// Void operation: it returns normally when the server raised nothing, and otherwise surfaces
    /// the error as an exception from recv_alter_partition.
    /// </summary>
    public void alter_partition(string db_name, string tbl_name, Partition new_part)
    {
      send_alter_partition(db_name, tbl_name, new_part);
      recv_alter_partition();
    }
    /// <summary>
    /// new_part is written as a nested struct together with the database and table names that
    /// locate it.
    /// </summary>
    public void send_alter_partition(string db_name, string tbl_name, Partition new_part)
    {
      oprot_.WriteMessageBegin(new TMessage("alter_partition", TMessageType.Call, seqid_));
      alter_partition_args args = new alter_partition_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.New_part = new_part;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }
    /// <summary>
    /// The result struct has no success value to test, so a reply with no exception flag set counts
    /// as success.
    /// </summary>
    public void recv_alter_partition()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      alter_partition_result result = new alter_partition_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      // O1 takes precedence over O2 when both flags are set.
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      // Reaching this return means the reply carried no declared exception.
      return;
    }

    /// <summary>
    /// Batch form of alter_partition that sends the whole list in one message; the reply reports
    /// either no exception or O1 or O2.
    /// </summary>
    public void alter_partitions(string db_name, string tbl_name, List<Partition> new_parts)
    {
      send_alter_partitions(db_name, tbl_name, new_parts);
      recv_alter_partitions();
    }
    public void send_alter_partitions(string db_name, string tbl_name, List<Partition> new_parts)
    {
      oprot_.WriteMessageBegin(new TMessage("alter_partitions", TMessageType.Call, seqid_));
      alter_partitions_args args = new alter_partitions_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.New_parts = new_parts;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }
    /// <summary>
    /// The outcome covers the whole batch; this method reports nothing per partition.
    /// </summary>
    public void recv_alter_partitions()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      alter_partitions_result result = new alter_partitions_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      return;
    }

    /// <summary>
    /// Same as alter_partition with an extra EnvironmentContext forwarded to the server.
    /// </summary>
    public void alter_partition_with_environment_context(string db_name, string tbl_name, Partition new_part, EnvironmentContext environment_context)
    {
      send_alter_partition_with_environment_context(db_name, tbl_name, new_part, environment_context);
      recv_alter_partition_with_environment_context();
    }
    public void send_alter_partition_with_environment_context(string db_name, string tbl_name, Partition new_part, EnvironmentContext environment_context)
    {
      oprot_.WriteMessageBegin(new TMessage("alter_partition_with_environment_context", TMessageType.Call, seqid_));
      alter_partition_with_environment_context_args args = new alter_partition_with_environment_context_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.New_part = new_part;
      args.Environment_context = environment_context;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }
    /// <summary>
    /// Handling matches recv_alter_partition: application error, O1, O2, or a normal return.
    /// </summary>
    public void recv_alter_partition_with_environment_context()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      alter_partition_with_environment_context_result result = new alter_partition_with_environment_context_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      return;
    }

    /// <summary>
    /// part_vals and new_part are sent together in one request, and the reply decides success or
    /// failure for the pair.
    /// </summary>
    public void rename_partition(string db_name, string tbl_name, List<string> part_vals, Partition new_part)
    {
      send_rename_partition(db_name, tbl_name, part_vals, new_part);
      recv_rename_partition();
    }
    public void send_rename_partition(string db_name, string tbl_name, List<string> part_vals, Partition new_part)
    {
      oprot_.WriteMessageBegin(new TMessage("rename_partition", TMessageType.Call, seqid_));
      rename_partition_args args = new rename_partition_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Part_vals = part_vals;
      args.New_part = new_part;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }
    /// <summary>
    /// Void reply: the operation succeeded unless an application error, O1 or O2 is raised here.
    /// </summary>
    public void recv_rename_partition()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      rename_partition_result result = new rename_partition_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      return;
    }

    /// <summary>
    /// The flag throw_exception is only forwarded; the client reacts solely to whether the reply
    /// sets Success or O1.
    /// </summary>
    public bool partition_name_has_valid_characters(List<string> part_vals, bool throw_exception)
    {
      send_partition_name_has_valid_characters(part_vals, throw_exception);
      return recv_partition_name_has_valid_characters();
    }
    public void send_partition_name_has_valid_characters(List<string> part_vals, bool throw_exception)
    {
      oprot_.WriteMessageBegin(new TMessage("partition_name_has_valid_characters", TMessageType.Call, seqid_));
      partition_name_has_valid_characters_args args = new partition_name_has_valid_characters_args();
      args.Part_vals = part_vals;
      args.Throw_exception = throw_exception;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }
    /// <summary>
    /// This reply has a single declared exception, so after Success only O1 is tested.
    /// </summary>
    public bool recv_partition_name_has_valid_characters()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      partition_name_has_valid_characters_result result = new partition_name_has_valid_characters_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      // The branch depends on the presence flag __isset.success, not on the bool value itself, so
      // Success is never used to pick a path.
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "partition_name_has_valid_characters failed: unknown result");
    }

    /// <summary>
    /// Sends a configuration key together with a fallback string; any choice between them is left
    /// to the server.
    /// </summary>
    public string get_config_value(string name, string defaultValue)
    {
      send_get_config_value(name, defaultValue);
      return recv_get_config_value();
    }
    public void send_get_config_value(string name, string defaultValue)
    {
      oprot_.WriteMessageBegin(new TMessage("get_config_value", TMessageType.Call, seqid_));
      get_config_value_args args = new get_config_value_args();
      args.Name = name;
      args.DefaultValue = defaultValue;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }
    /// <summary>
    /// Returns the string from the reply; O1 is the only declared exception tested.
    /// </summary>
    public string recv_get_config_value()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      get_config_value_result result = new get_config_value_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "get_config_value failed: unknown result");
    }

    /// <summary>
    /// Asks the server to split a partition name into its value list; no splitting happens on the
    /// client.
    /// </summary>
    public List<string> partition_name_to_vals(string part_name)
    {
      send_partition_name_to_vals(part_name);
      return recv_partition_name_to_vals();
    }
    public void send_partition_name_to_vals(string part_name)
    {
      oprot_.WriteMessageBegin(new TMessage("partition_name_to_vals", TMessageType.Call, seqid_));
      partition_name_to_vals_args args = new partition_name_to_vals_args();
      args.Part_name = part_name;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }
    /// <summary>
    /// Outcomes are the list, O1, an application exception, or MissingResult.
    /// </summary>
    public List<string> recv_partition_name_to_vals()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      partition_name_to_vals_result result = new partition_name_to_vals_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "partition_name_to_vals failed: unknown result");
    }

    /// <summary>
    /// Like partition_name_to_vals but returns a key-to-value dictionary decoded from the reply.
    /// </summary>
    public Dictionary<string, string> partition_name_to_spec(string part_name)
    {
      send_partition_name_to_spec(part_name);
      return recv_partition_name_to_spec();
    }
    public void send_partition_name_to_spec(string part_name)
    {
      oprot_.WriteMessageBegin(new TMessage("partition_name_to_spec", TMessageType.Call, seqid_));
      partition_name_to_spec_args args = new partition_name_to_spec_args();
      args.Part_name = part_name;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }
    /// <summary>
    /// The dictionary is returned exactly as the result struct's Read produced it.
    /// </summary>
    public Dictionary<string, string> recv_partition_name_to_spec()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      partition_name_to_spec_result result = new partition_name_to_spec_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "partition_name_to_spec failed: unknown result");
    }

    /// <summary>
    /// Takes the partition as a dictionary rather than a value list, and the event type as an enum
    /// written with the request.
    /// </summary>
    public void markPartitionForEvent(string db_name, string tbl_name, Dictionary<string, string> part_vals, PartitionEventType eventType)
    {
      send_markPartitionForEvent(db_name, tbl_name, part_vals, eventType);
      recv_markPartitionForEvent();
    }
    public void send_markPartitionForEvent(string db_name, string tbl_name, Dictionary<string, string> part_vals, PartitionEventType eventType)
    {
      oprot_.WriteMessageBegin(new TMessage("markPartitionForEvent", TMessageType.Call, seqid_));
      markPartitionForEvent_args args = new markPartitionForEvent_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Part_vals = part_vals;
      args.EventType = eventType;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }
    /// <summary>
    /// Six declared exceptions are tested from O1 to O6, and the first one set is thrown; with none
    /// set the method simply returns.
    /// </summary>
    public void recv_markPartitionForEvent()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      markPartitionForEvent_result result = new markPartitionForEvent_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      if (result.__isset.o3) {
        throw result.O3;
      }
      if (result.__isset.o4) {
        throw result.O4;
      }
      if (result.__isset.o5) {
        throw result.O5;
      }
      if (result.__isset.o6) {
        throw result.O6;
      }
      return;
    }

    /// <summary>
    /// Query counterpart of markPartitionForEvent with the same request fields, returning a bool.
    /// </summary>
    public bool isPartitionMarkedForEvent(string db_name, string tbl_name, Dictionary<string, string> part_vals, PartitionEventType eventType)
    {
      send_isPartitionMarkedForEvent(db_name, tbl_name, part_vals, eventType);
      return recv_isPartitionMarkedForEvent();
    }
    public void send_isPartitionMarkedForEvent(string db_name, string tbl_name, Dictionary<string, string> part_vals, PartitionEventType eventType)
    {
      oprot_.WriteMessageBegin(new TMessage("isPartitionMarkedForEvent", TMessageType.Call, seqid_));
      isPartitionMarkedForEvent_args args = new isPartitionMarkedForEvent_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Part_vals = part_vals;
      args.EventType = eventType;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }
    /// <summary>
    /// Success is tested first and then O1 to O6 in order; only when all seven flags are clear does
    /// MissingResult follow.
    /// </summary>
    public bool recv_isPartitionMarkedForEvent()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      isPartitionMarkedForEvent_result result = new isPartitionMarkedForEvent_result();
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
      if (result.__isset.o4) {
        throw result.O4;
      }
      if (result.__isset.o5) {
        throw result.O5;
      }
      if (result.__isset.o6) {
        throw result.O6;
      }
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "isPartitionMarkedForEvent failed: unknown result");
    }

    /// <summary>
    /// Sends both the index definition and its backing table in one message and returns the Index
    /// from the reply.
    /// </summary>
    public Index add_index(Index new_index, Table index_table)
    {
      send_add_index(new_index, index_table);
      return recv_add_index();
    }
    public void send_add_index(Index new_index, Table index_table)
    {
      oprot_.WriteMessageBegin(new TMessage("add_index", TMessageType.Call, seqid_));
      add_index_args args = new add_index_args();
      args.New_index = new_index;
      args.Index_table = index_table;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }
    /// <summary>
    /// After Success, three declared exceptions O1, O2 and O3 are tested in order.
    /// </summary>
    public Index recv_add_index()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      add_index_result result = new add_index_result();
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
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "add_index failed: unknown result");
    }

    /// <summary>
    /// The base table is identified by dbname and base_tbl_name and the index by idx_name, while
    /// new_idx carries the replacement definition.
    /// </summary>
    public void alter_index(string dbname, string base_tbl_name, string idx_name, Index new_idx)
    {
      send_alter_index(dbname, base_tbl_name, idx_name, new_idx);
      recv_alter_index();
    }
    public void send_alter_index(string dbname, string base_tbl_name, string idx_name, Index new_idx)
    {
      oprot_.WriteMessageBegin(new TMessage("alter_index", TMessageType.Call, seqid_));
      alter_index_args args = new alter_index_args();
      args.Dbname = dbname;
      args.Base_tbl_name = base_tbl_name;
      args.Idx_name = idx_name;
      args.New_idx = new_idx;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }
    /// <summary>
    /// Void reply: the method returns when neither O1 nor O2 is set.
    /// </summary>
    public void recv_alter_index()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      alter_index_result result = new alter_index_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      return;
    }

    /// <summary>
    /// deleteData is forwarded as a bool, and the server's bool answer comes back from
    /// recv_drop_index_by_name.
    /// </summary>
    public bool drop_index_by_name(string db_name, string tbl_name, string index_name, bool deleteData)
    {
      send_drop_index_by_name(db_name, tbl_name, index_name, deleteData);
      return recv_drop_index_by_name();
    }
    public void send_drop_index_by_name(string db_name, string tbl_name, string index_name, bool deleteData)
    {
      oprot_.WriteMessageBegin(new TMessage("drop_index_by_name", TMessageType.Call, seqid_));
      drop_index_by_name_args args = new drop_index_by_name_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Index_name = index_name;
      args.DeleteData = deleteData;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }
    /// <summary>
    /// Success, O1, O2 and then MissingResult, in the same order as the other value-returning
    /// replies.
    /// </summary>
    public bool recv_drop_index_by_name()
    {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      drop_index_by_name_result result = new drop_index_by_name_result();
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
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "drop_index_by_name failed: unknown result");
    }

    /// <summary>
    /// Looks up one index by database, table and index name through the same send-then-receive
    /// pairing.
    /// </summary>
    public Index get_index_by_name(string db_name, string tbl_name, string index_name)
    {
      send_get_index_by_name(db_name, tbl_name, index_name);
      return recv_get_index_by_name();
    }
    /// <summary>
    /// Writes the three names as a get_index_by_name Call and flushes the transport.
    /// </summary>
    public void send_get_index_by_name(string db_name, string tbl_name, string index_name)
    {
      oprot_.WriteMessageBegin(new TMessage("get_index_by_name", TMessageType.Call, seqid_));
      get_index_by_name_args args = new get_index_by_name_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Index_name = index_name;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }
}
}
