/*
 * Implements the blocking client side of a Thrift RPC service for index lookups, column
 * statistics, functions and roles. Each public operation calls its send_ method, which serializes
 * an args struct and flushes it, then its recv_ method, which reads the matching reply from the
 * input protocol. The pairs share the oprot_/iprot_ protocols and the seqid_ value, so one call's
 * send and receive must finish before another begins on the same connection. A reply is either a
 * service-level exception, a returned value, one of the operation's declared exceptions, or, when
 * none is present, a MissingResult application error.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Server;
using Thrift.Transport;
internal partial class ThriftHiveMetastore {
  internal partial class Client : FacebookService.Client, ThriftHiveMetastore.Iface, FacebookService.Iface {
    /// <summary>
    /// Reads the reply to a get_index_by_name request already written on this connection, so it
    /// must run right after that send and before any other call reads iprot_.
    /// </summary>
    public Index recv_get_index_by_name() {
      TMessage msg = iprot_.ReadMessageBegin();
      // Only the message type is inspected here; the message name and sequence id read into msg
      // are not compared against the request.
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        // ReadMessageEnd runs before the throw so the input protocol sits at a message boundary
        // and the connection can still be used for the next call.
        throw x;
      }
      // The result struct's Read fills whichever fields the reply carried and records them in
      // __isset; fields absent from the reply stay unset.
      get_index_by_name_result result = new get_index_by_name_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      // Success is tested before the exception fields, so a reply carrying a value is returned
      // even if an exception field were also set.
      if (result.__isset.success) {
        return result.Success;
      }
      // Declared exceptions are thrown in field order; with success unset and only o2 present, the
      // o1 test fails and O2 is thrown.
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      // Reached when the reply carried neither a value nor any declared exception, for example an
      // empty result struct.
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "get_index_by_name failed: unknown result");
    }

    /// <summary>
    /// Synchronous round trip: the request is fully written and flushed before the blocking read of
    /// the reply starts.
    /// </summary>
    public List<Index> get_indexes(string db_name, string tbl_name, short max_indexes) {
      send_get_indexes(db_name, tbl_name, max_indexes);
      return recv_get_indexes();
    }

    /// <summary>
    /// The three arguments are copied into the args struct unchanged; no range or null check is
    /// made here, so a negative max_indexes is sent as-is.
    /// </summary>
    public void send_get_indexes(string db_name, string tbl_name, short max_indexes) {
      // The message is tagged as a Call with the name "get_indexes" and the current seqid_; the
      // name must match the receiving side's operation name for the call to be routed.
      oprot_.WriteMessageBegin(new TMessage("get_indexes", TMessageType.Call, seqid_));
      get_indexes_args args = new get_indexes_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Max_indexes = max_indexes;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      // Flush pushes the buffered bytes onto the transport; without it the request could sit in a
      // buffer while the matching recv blocks waiting for a reply.
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Same reply decoding as the other recv_ methods, returning the list of Index values when the
    /// success field was set.
    /// </summary>
    public List<Index> recv_get_indexes() {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      get_indexes_result result = new get_indexes_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      // An empty list that was marked as set is a normal result and is returned, not treated as a
      // missing result.
      if (result.__isset.success) {
        return result.Success;
      }
      // For this operation both o1 and o2 are possible declared failures, checked in that order.
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "get_indexes failed: unknown result");
    }

    /// <summary>
    /// Pairs the send and receive for a name-only listing of indexes with the same table and count
    /// arguments as get_indexes.
    /// </summary>
    public List<string> get_index_names(string db_name, string tbl_name, short max_indexes) {
      send_get_index_names(db_name, tbl_name, max_indexes);
      return recv_get_index_names();
    }

    public void send_get_index_names(string db_name, string tbl_name, short max_indexes) {
      oprot_.WriteMessageBegin(new TMessage("get_index_names", TMessageType.Call, seqid_));
      get_index_names_args args = new get_index_names_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Max_indexes = max_indexes;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Unlike recv_get_indexes, this reply has no o1 field checked; only success and o2 are
    /// handled.
    /// </summary>
    public List<string> recv_get_index_names() {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      get_index_names_result result = new get_index_names_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      // O2 is the only declared exception thrown for this operation; any reply without a value and
      // without o2 ends in MissingResult.
      if (result.__isset.o2) {
        throw result.O2;
      }
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "get_index_names failed: unknown result");
    }

    /// <summary>
    /// Returns the boolean carried in the reply; a false reply is returned normally and does not
    /// raise an exception.
    /// </summary>
    public bool update_table_column_statistics(ColumnStatistics stats_obj) {
      send_update_table_column_statistics(stats_obj);
      return recv_update_table_column_statistics();
    }

    /// <summary>
    /// The whole ColumnStatistics object is placed in the args struct and serialized in one
    /// message.
    /// </summary>
    public void send_update_table_column_statistics(ColumnStatistics stats_obj) {
      oprot_.WriteMessageBegin(new TMessage("update_table_column_statistics", TMessageType.Call, seqid_));
      update_table_column_statistics_args args = new update_table_column_statistics_args();
      args.Stats_obj = stats_obj;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Checks four declared exception fields, o1 through o4, after the success field.
    /// </summary>
    public bool recv_update_table_column_statistics() {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      update_table_column_statistics_result result = new update_table_column_statistics_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      // __isset.success tracks presence, not value, so a returned false still takes this branch.
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      if (result.__isset.o2) {
        throw result.O2;
      }
      // Only reached when success, o1 and o2 are all unset; the first set field in the order o1,
      // o2, o3, o4 decides which exception surfaces.
      if (result.__isset.o3) {
        throw result.O3;
      }
      if (result.__isset.o4) {
        throw result.O4;
      }
      // Raised only when none of the five result fields was present in the reply.
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "update_table_column_statistics failed: unknown result");
    }

    /// <summary>
    /// Same shape as update_table_column_statistics but sent under the
    /// "update_partition_column_statistics" message name.
    /// </summary>
    public bool update_partition_column_statistics(ColumnStatistics stats_obj) {
      send_update_partition_column_statistics(stats_obj);
      return recv_update_partition_column_statistics();
    }

    public void send_update_partition_column_statistics(ColumnStatistics stats_obj) {
      oprot_.WriteMessageBegin(new TMessage("update_partition_column_statistics", TMessageType.Call, seqid_));
      update_partition_column_statistics_args args = new update_partition_column_statistics_args();
      args.Stats_obj = stats_obj;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Decodes a boolean reply with the same success-then-o1-to-o4 precedence as the table variant.
    /// </summary>
    public bool recv_update_partition_column_statistics() {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      update_partition_column_statistics_result result = new update_partition_column_statistics_result();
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
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "update_partition_column_statistics failed: unknown result");
    }

    /// <summary>
    /// Looks up statistics for one column identified by database, table and column name.
    /// </summary>
    public ColumnStatistics get_table_column_statistics(string db_name, string tbl_name, string col_name) {
      send_get_table_column_statistics(db_name, tbl_name, col_name);
      return recv_get_table_column_statistics();
    }

    public void send_get_table_column_statistics(string db_name, string tbl_name, string col_name) {
      oprot_.WriteMessageBegin(new TMessage("get_table_column_statistics", TMessageType.Call, seqid_));
      get_table_column_statistics_args args = new get_table_column_statistics_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Col_name = col_name;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Returns the ColumnStatistics object from the reply, or throws the first declared exception
    /// that was set.
    /// </summary>
    public ColumnStatistics recv_get_table_column_statistics() {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      get_table_column_statistics_result result = new get_table_column_statistics_result();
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
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "get_table_column_statistics failed: unknown result");
    }

    /// <summary>
    /// Adds a partition name to the table, database and column key used by the table-level lookup.
    /// </summary>
    public ColumnStatistics get_partition_column_statistics(string db_name, string tbl_name, string part_name, string col_name) {
      send_get_partition_column_statistics(db_name, tbl_name, part_name, col_name);
      return recv_get_partition_column_statistics();
    }

    public void send_get_partition_column_statistics(string db_name, string tbl_name, string part_name, string col_name) {
      oprot_.WriteMessageBegin(new TMessage("get_partition_column_statistics", TMessageType.Call, seqid_));
      get_partition_column_statistics_args args = new get_partition_column_statistics_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      // Arguments are assigned field by field and written in the order the args struct defines,
      // not the order assigned here.
      args.Part_name = part_name;
      args.Col_name = col_name;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public ColumnStatistics recv_get_partition_column_statistics() {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      get_partition_column_statistics_result result = new get_partition_column_statistics_result();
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
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "get_partition_column_statistics failed: unknown result");
    }

    /// <summary>
    /// Request-object variant: all lookup criteria travel inside a single TableStatsRequest instead
    /// of separate string arguments.
    /// </summary>
    public TableStatsResult get_table_statistics_req(TableStatsRequest request) {
      send_get_table_statistics_req(request);
      return recv_get_table_statistics_req();
    }

    /// <summary>
    /// The request object is sent as one field of the args struct without inspection.
    /// </summary>
    public void send_get_table_statistics_req(TableStatsRequest request) {
      oprot_.WriteMessageBegin(new TMessage("get_table_statistics_req", TMessageType.Call, seqid_));
      get_table_statistics_req_args args = new get_table_statistics_req_args();
      args.Request = request;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Only o1 and o2 are declared for this reply, fewer than the single-column statistics calls.
    /// </summary>
    public TableStatsResult recv_get_table_statistics_req() {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      get_table_statistics_req_result result = new get_table_statistics_req_result();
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
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "get_table_statistics_req failed: unknown result");
    }

    /// <summary>
    /// Partition-level counterpart of get_table_statistics_req, also taking a single request
    /// object.
    /// </summary>
    public PartitionsStatsResult get_partitions_statistics_req(PartitionsStatsRequest request) {
      send_get_partitions_statistics_req(request);
      return recv_get_partitions_statistics_req();
    }

    public void send_get_partitions_statistics_req(PartitionsStatsRequest request) {
      oprot_.WriteMessageBegin(new TMessage("get_partitions_statistics_req", TMessageType.Call, seqid_));
      get_partitions_statistics_req_args args = new get_partitions_statistics_req_args();
      args.Request = request;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Returns a PartitionsStatsResult, or throws O1 then O2 in precedence order, or MissingResult
    /// when neither is set.
    /// </summary>
    public PartitionsStatsResult recv_get_partitions_statistics_req() {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      get_partitions_statistics_req_result result = new get_partitions_statistics_req_result();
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
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "get_partitions_statistics_req failed: unknown result");
    }

    /// <summary>
    /// Sends the delete request and returns the server's boolean answer once the reply arrives.
    /// </summary>
    public bool delete_partition_column_statistics(string db_name, string tbl_name, string part_name, string col_name) {
      send_delete_partition_column_statistics(db_name, tbl_name, part_name, col_name);
      return recv_delete_partition_column_statistics();
    }

    public void send_delete_partition_column_statistics(string db_name, string tbl_name, string part_name, string col_name) {
      oprot_.WriteMessageBegin(new TMessage("delete_partition_column_statistics", TMessageType.Call, seqid_));
      delete_partition_column_statistics_args args = new delete_partition_column_statistics_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Part_name = part_name;
      args.Col_name = col_name;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// A false success value is returned as false; only an absent success field leads to the
    /// exception checks.
    /// </summary>
    public bool recv_delete_partition_column_statistics() {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      delete_partition_column_statistics_result result = new delete_partition_column_statistics_result();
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
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "delete_partition_column_statistics failed: unknown result");
    }

    /// <summary>
    /// Table-level delete, keyed by database, table and column name with no partition name.
    /// </summary>
    public bool delete_table_column_statistics(string db_name, string tbl_name, string col_name) {
      send_delete_table_column_statistics(db_name, tbl_name, col_name);
      return recv_delete_table_column_statistics();
    }

    public void send_delete_table_column_statistics(string db_name, string tbl_name, string col_name) {
      oprot_.WriteMessageBegin(new TMessage("delete_table_column_statistics", TMessageType.Call, seqid_));
      delete_table_column_statistics_args args = new delete_table_column_statistics_args();
      args.Db_name = db_name;
      args.Tbl_name = tbl_name;
      args.Col_name = col_name;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Uses the same four-exception precedence as the other column statistics writes and deletes.
    /// </summary>
    public bool recv_delete_table_column_statistics() {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      delete_table_column_statistics_result result = new delete_table_column_statistics_result();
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
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "delete_table_column_statistics failed: unknown result");
    }

    /// <summary>
    /// Void operation: completes silently when the reply holds no declared exception and surfaces
    /// failures only by throwing.
    /// </summary>
    public void create_function(Function func) {
      send_create_function(func);
      recv_create_function();
    }

    public void send_create_function(Function func) {
      oprot_.WriteMessageBegin(new TMessage("create_function", TMessageType.Call, seqid_));
      create_function_args args = new create_function_args();
      args.Func = func;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// No success field is checked because the reply carries no value; there is no MissingResult
    /// case here.
    /// </summary>
    public void recv_create_function() {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      create_function_result result = new create_function_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      // Each set exception field is thrown in order o1 to o4; when none is set the method falls
      // through to return.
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
      // An empty result struct means the operation succeeded.
      return;
    }

    /// <summary>
    /// Void operation identified by database name and function name.
    /// </summary>
    public void drop_function(string dbName, string funcName) {
      send_drop_function(dbName, funcName);
      recv_drop_function();
    }

    public void send_drop_function(string dbName, string funcName) {
      oprot_.WriteMessageBegin(new TMessage("drop_function", TMessageType.Call, seqid_));
      drop_function_args args = new drop_function_args();
      args.DbName = dbName;
      args.FuncName = funcName;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Only o1 and o3 are checked for this reply; there is no o2 test.
    /// </summary>
    public void recv_drop_function() {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      drop_function_result result = new drop_function_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.o1) {
        throw result.O1;
      }
      // If the reply set only fields other than o1 and o3, the method still returns normally.
      if (result.__isset.o3) {
        throw result.O3;
      }
      return;
    }

    /// <summary>
    /// Sends the target function's database and name along with the replacement Function object in
    /// one message.
    /// </summary>
    public void alter_function(string dbName, string funcName, Function newFunc) {
      send_alter_function(dbName, funcName, newFunc);
      recv_alter_function();
    }

    public void send_alter_function(string dbName, string funcName, Function newFunc) {
      oprot_.WriteMessageBegin(new TMessage("alter_function", TMessageType.Call, seqid_));
      alter_function_args args = new alter_function_args();
      args.DbName = dbName;
      args.FuncName = funcName;
      args.NewFunc = newFunc;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Void reply with two possible declared exceptions, o1 and o2.
    /// </summary>
    public void recv_alter_function() {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      alter_function_result result = new alter_function_result();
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
    /// Lists function names in a database filtered by the pattern string, which is passed through
    /// without local interpretation.
    /// </summary>
    public List<string> get_functions(string dbName, string pattern) {
      send_get_functions(dbName, pattern);
      return recv_get_functions();
    }

    public void send_get_functions(string dbName, string pattern) {
      oprot_.WriteMessageBegin(new TMessage("get_functions", TMessageType.Call, seqid_));
      get_functions_args args = new get_functions_args();
      args.DbName = dbName;
      args.Pattern = pattern;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Returns the string list when present, otherwise throws O1 or MissingResult.
    /// </summary>
    public List<string> recv_get_functions() {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      get_functions_result result = new get_functions_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "get_functions failed: unknown result");
    }

    /// <summary>
    /// Fetches a single Function definition by database and function name.
    /// </summary>
    public Function get_function(string dbName, string funcName) {
      send_get_function(dbName, funcName);
      return recv_get_function();
    }

    public void send_get_function(string dbName, string funcName) {
      oprot_.WriteMessageBegin(new TMessage("get_function", TMessageType.Call, seqid_));
      get_function_args args = new get_function_args();
      args.DbName = dbName;
      args.FuncName = funcName;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Success takes precedence; then O1, then O2, then MissingResult.
    /// </summary>
    public Function recv_get_function() {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      get_function_result result = new get_function_result();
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
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "get_function failed: unknown result");
    }

    /// <summary>
    /// Sends the whole Role object and returns the boolean reply.
    /// </summary>
    public bool create_role(Role role) {
      send_create_role(role);
      return recv_create_role();
    }

    public void send_create_role(Role role) {
      oprot_.WriteMessageBegin(new TMessage("create_role", TMessageType.Call, seqid_));
      create_role_args args = new create_role_args();
      args.Role = role;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// One declared exception, o1, is possible for this reply.
    /// </summary>
    public bool recv_create_role() {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      create_role_result result = new create_role_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      // A false result marked as set is returned as false, leaving the caller to interpret it.
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "create_role failed: unknown result");
    }

    /// <summary>
    /// Drops a role identified only by its name.
    /// </summary>
    public bool drop_role(string role_name) {
      send_drop_role(role_name);
      return recv_drop_role();
    }

    public void send_drop_role(string role_name) {
      oprot_.WriteMessageBegin(new TMessage("drop_role", TMessageType.Call, seqid_));
      drop_role_args args = new drop_role_args();
      args.Role_name = role_name;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Same single-exception decoding as recv_create_role.
    /// </summary>
    public bool recv_drop_role() {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      drop_role_result result = new drop_role_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "drop_role failed: unknown result");
    }

    /// <summary>
    /// Takes no arguments; the request still carries an args struct, sent with no fields set.
    /// </summary>
    public List<string> get_role_names() {
      send_get_role_names();
      return recv_get_role_names();
    }

    /// <summary>
    /// An empty args struct is written so the request has the same message shape as every other
    /// call.
    /// </summary>
    public void send_get_role_names() {
      oprot_.WriteMessageBegin(new TMessage("get_role_names", TMessageType.Call, seqid_));
      get_role_names_args args = new get_role_names_args();
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Returns the list of role names, or O1, or MissingResult when the reply carries neither.
    /// </summary>
    public List<string> recv_get_role_names() {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      get_role_names_result result = new get_role_names_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "get_role_names failed: unknown result");
    }

    /// <summary>
    /// Six values describe one grant: the role, the receiving principal and its type, the granting
    /// principal and its type, and the grant_option flag.
    /// </summary>
    public bool grant_role(string role_name, string principal_name, PrincipalType principal_type, string grantor, PrincipalType grantorType, bool grant_option) {
      send_grant_role(role_name, principal_name, principal_type, grantor, grantorType, grant_option);
      return recv_grant_role();
    }

    /// <summary>
    /// Each argument maps to one args field; grantorType and principal_type are both PrincipalType
    /// values sent as given.
    /// </summary>
    public void send_grant_role(string role_name, string principal_name, PrincipalType principal_type, string grantor, PrincipalType grantorType, bool grant_option) {
      oprot_.WriteMessageBegin(new TMessage("grant_role", TMessageType.Call, seqid_));
      grant_role_args args = new grant_role_args();
      args.Role_name = role_name;
      args.Principal_name = principal_name;
      args.Principal_type = principal_type;
      args.Grantor = grantor;
      args.GrantorType = grantorType;
      args.Grant_option = grant_option;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Boolean reply with a single declared exception field, o1.
    /// </summary>
    public bool recv_grant_role() {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      grant_role_result result = new grant_role_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "grant_role failed: unknown result");
    }

    /// <summary>
    /// Removal counterpart of grant_role, keyed by role name and the principal's name and type,
    /// without grantor details.
    /// </summary>
    public bool revoke_role(string role_name, string principal_name, PrincipalType principal_type) {
      send_revoke_role(role_name, principal_name, principal_type);
      return recv_revoke_role();
    }

    public void send_revoke_role(string role_name, string principal_name, PrincipalType principal_type) {
      oprot_.WriteMessageBegin(new TMessage("revoke_role", TMessageType.Call, seqid_));
      revoke_role_args args = new revoke_role_args();
      args.Role_name = role_name;
      args.Principal_name = principal_name;
      args.Principal_type = principal_type;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Decodes the boolean reply exactly like recv_grant_role.
    /// </summary>
    public bool recv_revoke_role() {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      revoke_role_result result = new revoke_role_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "revoke_role failed: unknown result");
    }

    /// <summary>
    /// Lists the Role objects tied to a principal given by name and type.
    /// </summary>
    public List<Role> list_roles(string principal_name, PrincipalType principal_type) {
      send_list_roles(principal_name, principal_type);
      return recv_list_roles();
    }

    public void send_list_roles(string principal_name, PrincipalType principal_type) {
      oprot_.WriteMessageBegin(new TMessage("list_roles", TMessageType.Call, seqid_));
      list_roles_args args = new list_roles_args();
      args.Principal_name = principal_name;
      args.Principal_type = principal_type;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    /// <summary>
    /// Returns the role list when set, otherwise throws O1 or MissingResult.
    /// </summary>
    public List<Role> recv_list_roles() {
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        TApplicationException x = TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      list_roles_result result = new list_roles_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.o1) {
        throw result.O1;
      }
      throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "list_roles failed: unknown result");
    }

    /// <summary>
    /// Request-object variant: the send and receive are paired in the same blocking order as every
    /// other operation in this client.
    /// </summary>
    public GetPrincipalsInRoleResponse get_principals_in_role(GetPrincipalsInRoleRequest request) {
      send_get_principals_in_role(request);
      return recv_get_principals_in_role();
    }
  }
}
