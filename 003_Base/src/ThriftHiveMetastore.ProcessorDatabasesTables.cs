/*
 * Dispatches incoming Thrift RPC requests for a metastore-style service to the implementation held
 * in iface_. The constructor fills processMap_ with entries that map a method name to a handler
 * delegate. Process reads each message header and looks the name up. It then either answers with
 * an UnknownMethod exception or passes the sequence ID and both protocols to the matching
 * delegate. Each handler reads its own argument struct, finishes the incoming message, calls the
 * matching iface_ method and stores any declared exception in its result struct. It then writes a
 * Reply tagged with the caller's sequence ID and flushes. Handlers rely on Process having already
 * consumed the message header from iprot.
 */
using System;
using System.IO;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;


    internal partial class ThriftHiveMetastore {
  internal partial class Processor : FacebookService.Processor, Thrift.TProcessor {
    /// <summary>
    /// Builds the dispatch table. The base is constructed with the same iface. Process finds
    /// handlers by the method name carried in the request header, so each key here must equal the
    /// name the client sends for that call.
    /// </summary>
    public Processor(ThriftHiveMetastore.Iface iface) : base(iface)
    {
      // iface_ is the object every handler delegates its work to, so it is stored before any entry
      // that could use it is registered.
      iface_ = iface;
      // Each entry wraps a handler with the (seqid, iprot, oprot) signature in a ProcessFunction
      // delegate; Process invokes it only after it has read the message header.
      processMap_["create_database"] = new FacebookService.Processor.ProcessFunction (create_database_Process);
      processMap_["get_database"] = new FacebookService.Processor.ProcessFunction (get_database_Process);
      processMap_["drop_database"] = new FacebookService.Processor.ProcessFunction (drop_database_Process);
      processMap_["get_databases"] = new FacebookService.Processor.ProcessFunction (get_databases_Process);
      processMap_["get_all_databases"] = new FacebookService.Processor.ProcessFunction (get_all_databases_Process);
      processMap_["alter_database"] = new FacebookService.Processor.ProcessFunction (alter_database_Process);
      processMap_["get_type"] = new FacebookService.Processor.ProcessFunction (get_type_Process);
      processMap_["create_type"] = new FacebookService.Processor.ProcessFunction (create_type_Process);
      processMap_["drop_type"] = new FacebookService.Processor.ProcessFunction (drop_type_Process);
      processMap_["get_type_all"] = new FacebookService.Processor.ProcessFunction (get_type_all_Process);
      processMap_["get_fields"] = new FacebookService.Processor.ProcessFunction (get_fields_Process);
      processMap_["get_schema"] = new FacebookService.Processor.ProcessFunction (get_schema_Process);
      processMap_["create_table"] = new FacebookService.Processor.ProcessFunction (create_table_Process);
      processMap_["create_table_with_environment_context"] = new FacebookService.Processor.ProcessFunction (create_table_with_environment_context_Process);
      processMap_["drop_table"] = new FacebookService.Processor.ProcessFunction (drop_table_Process);
      processMap_["drop_table_with_environment_context"] = new FacebookService.Processor.ProcessFunction (drop_table_with_environment_context_Process);
      processMap_["get_tables"] = new FacebookService.Processor.ProcessFunction (get_tables_Process);
      processMap_["get_all_tables"] = new FacebookService.Processor.ProcessFunction (get_all_tables_Process);
      processMap_["get_table"] = new FacebookService.Processor.ProcessFunction (get_table_Process);
      processMap_["get_table_objects_by_name"] = new FacebookService.Processor.ProcessFunction (get_table_objects_by_name_Process);
      processMap_["get_table_names_by_filter"] = new FacebookService.Processor.ProcessFunction (get_table_names_by_filter_Process);
      processMap_["alter_table"] = new FacebookService.Processor.ProcessFunction (alter_table_Process);
      processMap_["alter_table_with_environment_context"] = new FacebookService.Processor.ProcessFunction (alter_table_with_environment_context_Process);
      processMap_["add_partition"] = new FacebookService.Processor.ProcessFunction (add_partition_Process);
      processMap_["add_partition_with_environment_context"] = new FacebookService.Processor.ProcessFunction (add_partition_with_environment_context_Process);
      processMap_["add_partitions"] = new FacebookService.Processor.ProcessFunction (add_partitions_Process);
      processMap_["append_partition"] = new FacebookService.Processor.ProcessFunction (append_partition_Process);
      processMap_["add_partitions_req"] = new FacebookService.Processor.ProcessFunction (add_partitions_req_Process);
      processMap_["append_partition_with_environment_context"] = new FacebookService.Processor.ProcessFunction (append_partition_with_environment_context_Process);
      processMap_["append_partition_by_name"] = new FacebookService.Processor.ProcessFunction (append_partition_by_name_Process);
      processMap_["append_partition_by_name_with_environment_context"] = new FacebookService.Processor.ProcessFunction (append_partition_by_name_with_environment_context_Process);
      processMap_["drop_partition"] = new FacebookService.Processor.ProcessFunction (drop_partition_Process);
      processMap_["drop_partition_with_environment_context"] = new FacebookService.Processor.ProcessFunction (drop_partition_with_environment_context_Process);
      processMap_["drop_partition_by_name"] = new FacebookService.Processor.ProcessFunction (drop_partition_by_name_Process);
      processMap_["drop_partition_by_name_with_environment_context"] = new FacebookService.Processor.ProcessFunction (drop_partition_by_name_with_environment_context_Process);
      processMap_["drop_partitions_req"] = new FacebookService.Processor.ProcessFunction (drop_partitions_req_Process);
      processMap_["get_partition"] = new FacebookService.Processor.ProcessFunction (get_partition_Process);
      processMap_["exchange_partition"] = new FacebookService.Processor.ProcessFunction (exchange_partition_Process);
      processMap_["get_partition_with_auth"] = new FacebookService.Processor.ProcessFunction (get_partition_with_auth_Process);
      processMap_["get_partition_by_name"] = new FacebookService.Processor.ProcessFunction (get_partition_by_name_Process);
      processMap_["get_partitions"] = new FacebookService.Processor.ProcessFunction (get_partitions_Process);
      processMap_["get_partitions_with_auth"] = new FacebookService.Processor.ProcessFunction (get_partitions_with_auth_Process);
      processMap_["get_partition_names"] = new FacebookService.Processor.ProcessFunction (get_partition_names_Process);
      processMap_["get_partitions_ps"] = new FacebookService.Processor.ProcessFunction (get_partitions_ps_Process);
      processMap_["get_partitions_ps_with_auth"] = new FacebookService.Processor.ProcessFunction (get_partitions_ps_with_auth_Process);
      processMap_["get_partition_names_ps"] = new FacebookService.Processor.ProcessFunction (get_partition_names_ps_Process);
      processMap_["get_partitions_by_filter"] = new FacebookService.Processor.ProcessFunction (get_partitions_by_filter_Process);
      processMap_["get_partitions_by_expr"] = new FacebookService.Processor.ProcessFunction (get_partitions_by_expr_Process);
      processMap_["get_partitions_by_names"] = new FacebookService.Processor.ProcessFunction (get_partitions_by_names_Process);
      processMap_["alter_partition"] = new FacebookService.Processor.ProcessFunction (alter_partition_Process);
      processMap_["alter_partitions"] = new FacebookService.Processor.ProcessFunction (alter_partitions_Process);
      processMap_["alter_partition_with_environment_context"] = new FacebookService.Processor.ProcessFunction (alter_partition_with_environment_context_Process);
      processMap_["rename_partition"] = new FacebookService.Processor.ProcessFunction (rename_partition_Process);
      processMap_["partition_name_has_valid_characters"] = new FacebookService.Processor.ProcessFunction (partition_name_has_valid_characters_Process);
      processMap_["get_config_value"] = new FacebookService.Processor.ProcessFunction (get_config_value_Process);
      processMap_["partition_name_to_vals"] = new FacebookService.Processor.ProcessFunction (partition_name_to_vals_Process);
      processMap_["partition_name_to_spec"] = new FacebookService.Processor.ProcessFunction (partition_name_to_spec_Process);
      // Keys such as markPartitionForEvent keep their camel-case spelling because they must equal
      // the method name carried in the request, not the naming style of the surrounding entries.
      processMap_["markPartitionForEvent"] = new FacebookService.Processor.ProcessFunction (markPartitionForEvent_Process);
      processMap_["isPartitionMarkedForEvent"] = new FacebookService.Processor.ProcessFunction (isPartitionMarkedForEvent_Process);
      processMap_["add_index"] = new FacebookService.Processor.ProcessFunction (add_index_Process);
      processMap_["alter_index"] = new FacebookService.Processor.ProcessFunction (alter_index_Process);
      processMap_["drop_index_by_name"] = new FacebookService.Processor.ProcessFunction (drop_index_by_name_Process);
      processMap_["get_index_by_name"] = new FacebookService.Processor.ProcessFunction (get_index_by_name_Process);
      processMap_["get_indexes"] = new FacebookService.Processor.ProcessFunction (get_indexes_Process);
      processMap_["get_index_names"] = new FacebookService.Processor.ProcessFunction (get_index_names_Process);
      processMap_["update_table_column_statistics"] = new FacebookService.Processor.ProcessFunction (update_table_column_statistics_Process);
      processMap_["update_partition_column_statistics"] = new FacebookService.Processor.ProcessFunction (update_partition_column_statistics_Process);
      processMap_["get_table_column_statistics"] = new FacebookService.Processor.ProcessFunction (get_table_column_statistics_Process);
      processMap_["get_partition_column_statistics"] = new FacebookService.Processor.ProcessFunction (get_partition_column_statistics_Process);
      processMap_["get_table_statistics_req"] = new FacebookService.Processor.ProcessFunction (get_table_statistics_req_Process);
      processMap_["get_partitions_statistics_req"] = new FacebookService.Processor.ProcessFunction (get_partitions_statistics_req_Process);
      processMap_["delete_partition_column_statistics"] = new FacebookService.Processor.ProcessFunction (delete_partition_column_statistics_Process);
      processMap_["delete_table_column_statistics"] = new FacebookService.Processor.ProcessFunction (delete_table_column_statistics_Process);
      processMap_["create_function"] = new FacebookService.Processor.ProcessFunction (create_function_Process);
      processMap_["drop_function"] = new FacebookService.Processor.ProcessFunction (drop_function_Process);
      processMap_["alter_function"] = new FacebookService.Processor.ProcessFunction (alter_function_Process);
      processMap_["get_functions"] = new FacebookService.Processor.ProcessFunction (get_functions_Process);
      processMap_["get_function"] = new FacebookService.Processor.ProcessFunction (get_function_Process);
      processMap_["create_role"] = new FacebookService.Processor.ProcessFunction (create_role_Process);
      processMap_["drop_role"] = new FacebookService.Processor.ProcessFunction (drop_role_Process);
      processMap_["get_role_names"] = new FacebookService.Processor.ProcessFunction (get_role_names_Process);
      processMap_["grant_role"] = new FacebookService.Processor.ProcessFunction (grant_role_Process);
      processMap_["revoke_role"] = new FacebookService.Processor.ProcessFunction (revoke_role_Process);
      processMap_["list_roles"] = new FacebookService.Processor.ProcessFunction (list_roles_Process);
      processMap_["get_principals_in_role"] = new FacebookService.Processor.ProcessFunction (get_principals_in_role_Process);
      processMap_["get_role_grants_for_principal"] = new FacebookService.Processor.ProcessFunction (get_role_grants_for_principal_Process);
      processMap_["get_privilege_set"] = new FacebookService.Processor.ProcessFunction (get_privilege_set_Process);
      processMap_["list_privileges"] = new FacebookService.Processor.ProcessFunction (list_privileges_Process);
      processMap_["grant_privileges"] = new FacebookService.Processor.ProcessFunction (grant_privileges_Process);
      processMap_["revoke_privileges"] = new FacebookService.Processor.ProcessFunction (revoke_privileges_Process);
      processMap_["set_ugi"] = new FacebookService.Processor.ProcessFunction (set_ugi_Process);
      processMap_["get_delegation_token"] = new FacebookService.Processor.ProcessFunction (get_delegation_token_Process);
      processMap_["renew_delegation_token"] = new FacebookService.Processor.ProcessFunction (renew_delegation_token_Process);
      processMap_["cancel_delegation_token"] = new FacebookService.Processor.ProcessFunction (cancel_delegation_token_Process);
      processMap_["get_open_txns"] = new FacebookService.Processor.ProcessFunction (get_open_txns_Process);
      processMap_["get_open_txns_info"] = new FacebookService.Processor.ProcessFunction (get_open_txns_info_Process);
      processMap_["open_txns"] = new FacebookService.Processor.ProcessFunction (open_txns_Process);
      processMap_["abort_txn"] = new FacebookService.Processor.ProcessFunction (abort_txn_Process);
      processMap_["commit_txn"] = new FacebookService.Processor.ProcessFunction (commit_txn_Process);
      processMap_["lock"] = new FacebookService.Processor.ProcessFunction (lock_Process);
      processMap_["check_lock"] = new FacebookService.Processor.ProcessFunction (check_lock_Process);
      processMap_["unlock"] = new FacebookService.Processor.ProcessFunction (unlock_Process);
      processMap_["show_locks"] = new FacebookService.Processor.ProcessFunction (show_locks_Process);
      processMap_["heartbeat"] = new FacebookService.Processor.ProcessFunction (heartbeat_Process);
      processMap_["heartbeat_txn_range"] = new FacebookService.Processor.ProcessFunction (heartbeat_txn_range_Process);
      processMap_["compact"] = new FacebookService.Processor.ProcessFunction (compact_Process);
      processMap_["show_compact"] = new FacebookService.Processor.ProcessFunction (show_compact_Process);
    }

    /// <summary>
    /// Handles one request message. Because it is declared with new, it hides the base class's
    /// Process. The class lists Thrift.TProcessor again, so calls through that interface reach this
    /// method, while a call through a FacebookService.Processor reference reaches the base version.
    /// Returns false only when an IOException escapes from reading, dispatching or writing. Unknown
    /// methods and completed calls both return true. Exceptions of any other type are not caught
    /// here.
    /// </summary>
    new public bool Process(Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
    {
      try
      {
        // Reads only the header (name, message type, sequence ID); the argument struct stays
        // unread in iprot for the handler or for the skip below.
        TMessage msg = iprot.ReadMessageBegin();
        FacebookService.Processor.ProcessFunction fn;
        // A name with no entry leaves fn null instead of throwing, which is what the check below
        // relies on.
        processMap_.TryGetValue(msg.Name, out fn);
        if (fn == null) {
          // The arguments of an unknown call still have to be consumed. Skipping one whole struct
          // and then ending the message leaves iprot positioned after this request.
          TProtocolUtil.Skip(iprot, TType.Struct);
          iprot.ReadMessageEnd();
          // The requested name is copied into the error text, and the UnknownMethod type marks the
          // failure as a missing handler rather than a failed call.
          TApplicationException x = new TApplicationException (TApplicationException.ExceptionType.UnknownMethod, "Invalid method name: '" + msg.Name + "'");
          // The error reply reuses the request's name and sequence ID with message type Exception,
          // which lets the client pair it with its call; the body is the serialized
          // TApplicationException.
          oprot.WriteMessageBegin(new TMessage(msg.Name, TMessageType.Exception, msg.SeqID));
          x.Write(oprot);
          oprot.WriteMessageEnd();
          // Flushing pushes the reply out through the transport instead of leaving it in any
          // buffer.
          oprot.Transport.Flush();
          return true;
        }
        // The handler reads its arguments, calls the implementation and writes its own reply;
        // msg.SeqID is passed so that reply echoes the request's sequence number.
        fn(msg.SeqID, iprot, oprot);
      }
      catch (IOException)
      {
        // An IOException from any stage, including one raised inside a handler, ends processing
        // and reports failure to the caller.
        return false;
      }
      return true;
    }

    /// <summary>
    /// Sets the pattern that every handler below follows. It reads the args struct, calls
    /// ReadMessageEnd and creates an empty result. It then calls iface_ inside a try, places a
    /// caught declared exception in the matching O field, writes a Reply with the received seqid
    /// and flushes. create_database returns nothing, so a reply for a successful call carries a
    /// result with no field set. Catch clauses are tried top to bottom and the first matching type
    /// wins. An exception type that is not listed propagates out of the handler, and no reply is
    /// written.
    /// </summary>
    public void create_database_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
    {
      create_database_args args = new create_database_args();
      // args.Read consumes the argument struct from iprot, which must be positioned just after the
      // header that Process read.
      args.Read(iprot);
      // Closes the frame that Process opened with ReadMessageBegin; the incoming message is
      // finished before any reply output starts.
      iprot.ReadMessageEnd();
      create_database_result result = new create_database_result();
      try {
        // For example, if the implementation throws AlreadyExistsException, result.O1 holds it
        // while O2 and O3 stay unset, so the reply carries that single error.
        iface_.create_database(args.Database);
      } catch (AlreadyExistsException o1) {
        result.O1 = o1;
      } catch (InvalidObjectException o2) {
        result.O2 = o2;
      } catch (MetaException o3) {
        result.O3 = o3;
      }
      // The message type is Reply even when the result carries an exception. A declared error
      // travels as a field inside the result struct, not as an Exception message like the one
      // Process writes for unknown names.
      oprot.WriteMessageBegin(new TMessage("create_database", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Looks up one database by name. Success is assigned only when get_database returns; if it
    /// throws, Success stays unset and O1 or O2 is filled. Example: a request with seqid 7 whose
    /// name makes the implementation throw NoSuchObjectException gets a reply tagged 7 whose result
    /// has only O1 set.
    /// </summary>
    public void get_database_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
    {
      get_database_args args = new get_database_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      get_database_result result = new get_database_result();
      try {
        result.Success = iface_.get_database(args.Name);
      } catch (NoSuchObjectException o1) {
        result.O1 = o1;
      } catch (MetaException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("get_database", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Passes the name together with the DeleteData and Cascade flags straight through, and the
    /// implementation decides what they do. NoSuchObjectException, InvalidOperationException and
    /// MetaException map to O1, O2 and O3.
    /// </summary>
    public void drop_database_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
    {
      drop_database_args args = new drop_database_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      drop_database_result result = new drop_database_result();
      try {
        iface_.drop_database(args.Name, args.DeleteData, args.Cascade);
      } catch (NoSuchObjectException o1) {
        result.O1 = o1;
      } catch (InvalidOperationException o2) {
        result.O2 = o2;
      } catch (MetaException o3) {
        result.O3 = o3;
      }
      oprot.WriteMessageBegin(new TMessage("drop_database", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Returns whatever list get_databases produces for args.Pattern; the pattern is neither
    /// checked nor transformed here. Only MetaException is mapped, into O1.
    /// </summary>
    public void get_databases_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
    {
      get_databases_args args = new get_databases_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      get_databases_result result = new get_databases_result();
      try {
        result.Success = iface_.get_databases(args.Pattern);
      } catch (MetaException o1) {
        result.O1 = o1;
      }
      oprot.WriteMessageBegin(new TMessage("get_databases", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// The call takes no arguments, yet the args struct is still read so the request body is
    /// consumed before ReadMessageEnd.
    /// </summary>
    public void get_all_databases_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
    {
      get_all_databases_args args = new get_all_databases_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      get_all_databases_result result = new get_all_databases_result();
      try {
        result.Success = iface_.get_all_databases();
      } catch (MetaException o1) {
        result.O1 = o1;
      }
      oprot.WriteMessageBegin(new TMessage("get_all_databases", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Dbname selects the target and Db carries the new definition. The mapping is MetaException to
    /// O1 and NoSuchObjectException to O2, the reverse of get_database, so field numbers cannot be
    /// inferred from the exception type across handlers.
    /// </summary>
    public void alter_database_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
    {
      alter_database_args args = new alter_database_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      alter_database_result result = new alter_database_result();
      try {
        iface_.alter_database(args.Dbname, args.Db);
      } catch (MetaException o1) {
        result.O1 = o1;
      } catch (NoSuchObjectException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("alter_database", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Uses the same mapping as alter_database: MetaException goes to O1 and NoSuchObjectException
    /// to O2, and a returned type goes to Success.
    /// </summary>
    public void get_type_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
    {
      get_type_args args = new get_type_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      get_type_result result = new get_type_result();
      try {
        result.Success = iface_.get_type(args.Name);
      } catch (MetaException o1) {
        result.O1 = o1;
      } catch (NoSuchObjectException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("get_type", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Unlike create_database, this call returns a value, which is stored in Success.
    /// AlreadyExistsException, InvalidObjectException and MetaException go to O1, O2 and O3.
    /// </summary>
    public void create_type_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
    {
      create_type_args args = new create_type_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      create_type_result result = new create_type_result();
      try {
        result.Success = iface_.create_type(args.Type);
      } catch (AlreadyExistsException o1) {
        result.O1 = o1;
      } catch (InvalidObjectException o2) {
        result.O2 = o2;
      } catch (MetaException o3) {
        result.O3 = o3;
      }
      oprot.WriteMessageBegin(new TMessage("create_type", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Stores the implementation's return value in Success. MetaException goes to O1 and
    /// NoSuchObjectException to O2.
    /// </summary>
    public void drop_type_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
    {
      drop_type_args args = new drop_type_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      drop_type_result result = new drop_type_result();
      try {
        result.Success = iface_.drop_type(args.Type);
      } catch (MetaException o1) {
        result.O1 = o1;
      } catch (NoSuchObjectException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("drop_type", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Only MetaException is caught, and it is stored in O2. This handler never sets O1, so an
    /// error reply from it has O2 set and O1 empty.
    /// </summary>
    public void get_type_all_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
    {
      get_type_all_args args = new get_type_all_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      get_type_all_result result = new get_type_all_result();
      try {
        result.Success = iface_.get_type_all(args.Name);
      } catch (MetaException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("get_type_all", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Takes a database name and a table name and returns the implementation's field list.
    /// MetaException, UnknownTableException and UnknownDBException go to O1, O2 and O3.
    /// </summary>
    public void get_fields_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
    {
      get_fields_args args = new get_fields_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      get_fields_result result = new get_fields_result();
      try {
        result.Success = iface_.get_fields(args.Db_name, args.Table_name);
      } catch (MetaException o1) {
        result.O1 = o1;
      } catch (UnknownTableException o2) {
        result.O2 = o2;
      } catch (UnknownDBException o3) {
        result.O3 = o3;
      }
      oprot.WriteMessageBegin(new TMessage("get_fields", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Has the same arguments and exception-to-field mapping as get_fields, but calls get_schema
    /// and returns its result.
    /// </summary>
    public void get_schema_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
    {
      get_schema_args args = new get_schema_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      get_schema_result result = new get_schema_result();
      try {
        result.Success = iface_.get_schema(args.Db_name, args.Table_name);
      } catch (MetaException o1) {
        result.O1 = o1;
      } catch (UnknownTableException o2) {
        result.O2 = o2;
      } catch (UnknownDBException o3) {
        result.O3 = o3;
      }
      oprot.WriteMessageBegin(new TMessage("get_schema", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Takes a whole table definition and returns nothing. Four exception types are mapped, with
    /// NoSuchObjectException in O4 after the three that create_database also uses.
    /// </summary>
    public void create_table_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
    {
      create_table_args args = new create_table_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      create_table_result result = new create_table_result();
      try {
        iface_.create_table(args.Tbl);
      } catch (AlreadyExistsException o1) {
        result.O1 = o1;
      } catch (InvalidObjectException o2) {
        result.O2 = o2;
      } catch (MetaException o3) {
        result.O3 = o3;
      } catch (NoSuchObjectException o4) {
        result.O4 = o4;
      }
      oprot.WriteMessageBegin(new TMessage("create_table", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Identical to create_table, except that Environment_context is passed to the implementation
    /// alongside the table; the exception-to-field mapping is the same.
    /// </summary>
    public void create_table_with_environment_context_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
    {
      create_table_with_environment_context_args args = new create_table_with_environment_context_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      create_table_with_environment_context_result result = new create_table_with_environment_context_result();
      try {
        iface_.create_table_with_environment_context(args.Tbl, args.Environment_context);
      } catch (AlreadyExistsException o1) {
        result.O1 = o1;
      } catch (InvalidObjectException o2) {
        result.O2 = o2;
      } catch (MetaException o3) {
        result.O3 = o3;
      } catch (NoSuchObjectException o4) {
        result.O4 = o4;
      }
      oprot.WriteMessageBegin(new TMessage("create_table_with_environment_context", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// DeleteData is forwarded as received. Only O1 (NoSuchObjectException) and O3 (MetaException)
    /// are used, and no O2 is assigned here.
    /// </summary>
    public void drop_table_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
    {
      drop_table_args args = new drop_table_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      drop_table_result result = new drop_table_result();
      try {
        iface_.drop_table(args.Dbname, args.Name, args.DeleteData);
      } catch (NoSuchObjectException o1) {
        result.O1 = o1;
      } catch (MetaException o3) {
        result.O3 = o3;
      }
      oprot.WriteMessageBegin(new TMessage("drop_table", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Same as drop_table with Environment_context added as a fourth argument; the mapping again
    /// uses O1 and O3 and skips O2.
    /// </summary>
    public void drop_table_with_environment_context_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
    {
      drop_table_with_environment_context_args args = new drop_table_with_environment_context_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      drop_table_with_environment_context_result result = new drop_table_with_environment_context_result();
      try {
        iface_.drop_table_with_environment_context(args.Dbname, args.Name, args.DeleteData, args.Environment_context);
      } catch (NoSuchObjectException o1) {
        result.O1 = o1;
      } catch (MetaException o3) {
        result.O3 = o3;
      }
      oprot.WriteMessageBegin(new TMessage("drop_table_with_environment_context", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Lists the tables in Db_name that match Pattern, as decided by the implementation. Only
    /// MetaException is mapped, into O1.
    /// </summary>
    public void get_tables_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
    {
      get_tables_args args = new get_tables_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      get_tables_result result = new get_tables_result();
      try {
        result.Success = iface_.get_tables(args.Db_name, args.Pattern);
      } catch (MetaException o1) {
        result.O1 = o1;
      }
      oprot.WriteMessageBegin(new TMessage("get_tables", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Works like get_tables but takes only the database name, with no pattern; MetaException again
    /// goes to O1.
    /// </summary>
    public void get_all_tables_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
    {
      get_all_tables_args args = new get_all_tables_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      get_all_tables_result result = new get_all_tables_result();
      try {
        result.Success = iface_.get_all_tables(args.Db_name);
      } catch (MetaException o1) {
        result.O1 = o1;
      }
      oprot.WriteMessageBegin(new TMessage("get_all_tables", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// The argument names differ from drop_table: Dbname holds the database and Tbl_name the table.
    /// MetaException goes to O1 and NoSuchObjectException to O2.
    /// </summary>
    public void get_table_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
    {
      get_table_args args = new get_table_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      get_table_result result = new get_table_result();
      try {
        result.Success = iface_.get_table(args.Dbname, args.Tbl_name);
      } catch (MetaException o1) {
        result.O1 = o1;
      } catch (NoSuchObjectException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("get_table", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Fetches several tables in one call from the list of names in Tbl_names. MetaException,
    /// InvalidOperationException and UnknownDBException map to O1, O2 and O3. If any of them is
    /// thrown, Success is never assigned, so the reply holds no partial list.
    /// </summary>
    public void get_table_objects_by_name_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
    {
      get_table_objects_by_name_args args = new get_table_objects_by_name_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      get_table_objects_by_name_result result = new get_table_objects_by_name_result();
      try {
        result.Success = iface_.get_table_objects_by_name(args.Dbname, args.Tbl_names);
      } catch (MetaException o1) {
        result.O1 = o1;
      } catch (InvalidOperationException o2) {
        result.O2 = o2;
      } catch (UnknownDBException o3) {
        result.O3 = o3;
      }
      oprot.WriteMessageBegin(new TMessage("get_table_objects_by_name", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

  }
}
