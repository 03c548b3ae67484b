/*
 * Turns incoming Thrift calls for table and partition operations into calls on iface_ and sends
 * each result back as a reply. Every method follows the same sequence: decode the argument struct
 * from iprot, close the inbound message, call the matching iface_ method, then frame, write and
 * flush a Reply on oprot tagged with the caller's seqid. Declared exceptions from the handler are
 * caught and stored on numbered fields of the result struct, so they travel back to the client
 * inside a normal reply. Any other exception leaves the method before a reply is started. The
 * methods share no state beyond iface_ and the two protocol objects passed in.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

internal partial class ThriftHiveMetastore {
  internal partial class Processor : Syncfusion.Dashboard.ThriftHive.Base.FacebookService.Processor, Thrift.TProcessor {
    /// <summary>
    /// Passes Dbname, Filter and Max_tables to the handler unchanged, and stores its return value
    /// in result.Success.
    /// </summary>
    public void get_table_names_by_filter_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      // A new args object per call means no decoded field from an earlier request can leak into
      // this one.
      get_table_names_by_filter_args args = new get_table_names_by_filter_args();
      // Read consumes the whole argument struct. It has to run before ReadMessageEnd, because the
      // protocol reads the message body strictly in order.
      args.Read(iprot);
      // Finishing the inbound message before the handler runs means the request is fully consumed,
      // whichever way the call then goes.
      iprot.ReadMessageEnd();
      // The result is created outside the try, so every catch block can attach its exception to
      // the same object that is written below.
      get_table_names_by_filter_result result = new get_table_names_by_filter_result();
      try {
        // On success only Success is set. If the handler throws one of the three caught types, the
        // assignment never happens and the exception is stored instead.
        result.Success = iface_.get_table_names_by_filter(args.Dbname, args.Filter, args.Max_tables);
      } catch (MetaException o1) {
        // Each declared exception kind has its own numbered slot, O1 to O3 here, so the client can
        // tell which kind of failure occurred.
        result.O1 = o1;
      } catch (Syncfusion.Dashboard.ThriftHive.Base.InvalidOperationException o2) {
        result.O2 = o2;
      } catch (UnknownDBException o3) {
        result.O3 = o3;
      }
      // The reply reuses the incoming seqid, so a request sent with seqid 7 gets a reply header
      // with seqid 7. The type is Reply even when an exception was caught, because caught failures
      // are carried inside the result rather than as a separate message type.
      oprot.WriteMessageBegin(new TMessage("get_table_names_by_filter", TMessageType.Reply, seqid)); 
      // The result struct is written between the message begin and end markers, mirroring how the
      // arguments were read.
      result.Write(oprot);
      oprot.WriteMessageEnd();
      // Flushing pushes the buffered reply out to the peer. Without it the bytes could stay in the
      // transport while the client waits.
      oprot.Transport.Flush();
    }

    /// <summary>
    /// The handler returns nothing here, so the result can only carry O1 or O2. When neither is
    /// set, the empty result is still written, and that is how this void call reports completion.
    /// </summary>
    public void alter_table_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      alter_table_args args = new alter_table_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      alter_table_result result = new alter_table_result();
      try {
        // No return value is captured, so only a thrown exception changes what the result holds.
        iface_.alter_table(args.Dbname, args.Tbl_name, args.New_tbl);
      } catch (Syncfusion.Dashboard.ThriftHive.Base.InvalidOperationException o1) {
        result.O1 = o1;
      } catch (MetaException o2) {
        result.O2 = o2;
      }
      // The reply is sent whether or not an exception was caught, so the client always gets an
      // answer for a handled failure.
      oprot.WriteMessageBegin(new TMessage("alter_table", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Same flow as alter_table_Process, with Environment_context passed as a fourth argument. The
    /// slot mapping is unchanged: InvalidOperationException goes to O1 and MetaException to O2.
    /// </summary>
    public void alter_table_with_environment_context_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      alter_table_with_environment_context_args args = new alter_table_with_environment_context_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      alter_table_with_environment_context_result result = new alter_table_with_environment_context_result();
      try {
        iface_.alter_table_with_environment_context(args.Dbname, args.Tbl_name, args.New_tbl, args.Environment_context);
      } catch (Syncfusion.Dashboard.ThriftHive.Base.InvalidOperationException o1) {
        result.O1 = o1;
      } catch (MetaException o2) {
        result.O2 = o2;
      }
      // The header carries the full method name, so the reply names the same call as the request
      // it answers.
      oprot.WriteMessageBegin(new TMessage("alter_table_with_environment_context", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Maps three failure kinds: invalid object to O1, already-exists to O2 and MetaException to
    /// O3. The add and append handlers that follow use this same mapping.
    /// </summary>
    public void add_partition_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      add_partition_args args = new add_partition_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      add_partition_result result = new add_partition_result();
      try {
        // The handler's return value is passed back to the client as result.Success, with no
        // conversion on the way.
        result.Success = iface_.add_partition(args.New_part);
      } catch (Syncfusion.Dashboard.ThriftHive.Base.InvalidObjectException o1) {
        result.O1 = o1;
      } catch (AlreadyExistsException o2) {
        result.O2 = o2;
      } catch (MetaException o3) {
        result.O3 = o3;
      }
      oprot.WriteMessageBegin(new TMessage("add_partition", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Same as add_partition_Process, but Environment_context is passed alongside New_part as a
    /// second argument.
    /// </summary>
    public void add_partition_with_environment_context_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      add_partition_with_environment_context_args args = new add_partition_with_environment_context_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      add_partition_with_environment_context_result result = new add_partition_with_environment_context_result();
      try {
        result.Success = iface_.add_partition_with_environment_context(args.New_part, args.Environment_context);
      } catch (Syncfusion.Dashboard.ThriftHive.Base.InvalidObjectException o1) {
        result.O1 = o1;
      } catch (AlreadyExistsException o2) {
        result.O2 = o2;
      } catch (MetaException o3) {
        result.O3 = o3;
      }
      oprot.WriteMessageBegin(new TMessage("add_partition_with_environment_context", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// New_parts goes to the handler as one value. This method does not check it, so an empty or
    /// null collection reaches iface_ unchanged.
    /// </summary>
    public void add_partitions_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      add_partitions_args args = new add_partitions_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      add_partitions_result result = new add_partitions_result();
      try {
        // Success takes whatever the handler returns for the whole batch.
        result.Success = iface_.add_partitions(args.New_parts);
      } catch (Syncfusion.Dashboard.ThriftHive.Base.InvalidObjectException o1) {
        result.O1 = o1;
      } catch (AlreadyExistsException o2) {
        result.O2 = o2;
      } catch (MetaException o3) {
        result.O3 = o3;
      }
      oprot.WriteMessageBegin(new TMessage("add_partitions", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Identifies the partition by Db_name, Tbl_name and the Part_vals collection, not by a single
    /// partition name string.
    /// </summary>
    public void append_partition_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      append_partition_args args = new append_partition_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      append_partition_result result = new append_partition_result();
      try {
        // If the handler throws after partly doing its work, only the exception reaches the
        // client, because Success stays unassigned.
        result.Success = iface_.append_partition(args.Db_name, args.Tbl_name, args.Part_vals);
      } catch (Syncfusion.Dashboard.ThriftHive.Base.InvalidObjectException o1) {
        result.O1 = o1;
      } catch (AlreadyExistsException o2) {
        result.O2 = o2;
      } catch (MetaException o3) {
        result.O3 = o3;
      }
      oprot.WriteMessageBegin(new TMessage("append_partition", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// All inputs arrive bundled in a single Request object, which is passed through whole.
    /// </summary>
    public void add_partitions_req_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      add_partitions_req_args args = new add_partitions_req_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      add_partitions_req_result result = new add_partitions_req_result();
      try {
        result.Success = iface_.add_partitions_req(args.Request);
      } catch (Syncfusion.Dashboard.ThriftHive.Base.InvalidObjectException o1) {
        result.O1 = o1;
      } catch (AlreadyExistsException o2) {
        result.O2 = o2;
      } catch (MetaException o3) {
        result.O3 = o3;
      }
      oprot.WriteMessageBegin(new TMessage("add_partitions_req", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// The Part_vals variant with an extra Environment_context argument. The exception mapping is
    /// the same as append_partition_Process.
    /// </summary>
    public void append_partition_with_environment_context_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      append_partition_with_environment_context_args args = new append_partition_with_environment_context_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      append_partition_with_environment_context_result result = new append_partition_with_environment_context_result();
      try {
        result.Success = iface_.append_partition_with_environment_context(args.Db_name, args.Tbl_name, args.Part_vals, args.Environment_context);
      } catch (Syncfusion.Dashboard.ThriftHive.Base.InvalidObjectException o1) {
        result.O1 = o1;
      } catch (AlreadyExistsException o2) {
        result.O2 = o2;
      } catch (MetaException o3) {
        result.O3 = o3;
      }
      oprot.WriteMessageBegin(new TMessage("append_partition_with_environment_context", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Identifies the partition by the single string Part_name instead of a list of values.
    /// </summary>
    public void append_partition_by_name_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      append_partition_by_name_args args = new append_partition_by_name_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      append_partition_by_name_result result = new append_partition_by_name_result();
      try {
        result.Success = iface_.append_partition_by_name(args.Db_name, args.Tbl_name, args.Part_name);
      } catch (Syncfusion.Dashboard.ThriftHive.Base.InvalidObjectException o1) {
        result.O1 = o1;
      } catch (AlreadyExistsException o2) {
        result.O2 = o2;
      } catch (MetaException o3) {
        result.O3 = o3;
      }
      oprot.WriteMessageBegin(new TMessage("append_partition_by_name", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// The by-name variant with Environment_context added as a fourth argument.
    /// </summary>
    public void append_partition_by_name_with_environment_context_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      append_partition_by_name_with_environment_context_args args = new append_partition_by_name_with_environment_context_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      append_partition_by_name_with_environment_context_result result = new append_partition_by_name_with_environment_context_result();
      try {
        result.Success = iface_.append_partition_by_name_with_environment_context(args.Db_name, args.Tbl_name, args.Part_name, args.Environment_context);
      } catch (Syncfusion.Dashboard.ThriftHive.Base.InvalidObjectException o1) {
        result.O1 = o1;
      } catch (AlreadyExistsException o2) {
        result.O2 = o2;
      } catch (MetaException o3) {
        result.O3 = o3;
      }
      oprot.WriteMessageBegin(new TMessage("append_partition_by_name_with_environment_context", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// The drop handlers store NoSuchObjectException in O1 and MetaException in O2, which is the
    /// reverse of get_partition_Process. Keep each result type's slot numbers when editing.
    /// </summary>
    public void drop_partition_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      drop_partition_args args = new drop_partition_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      drop_partition_result result = new drop_partition_result();
      try {
        // DeleteData is passed through as received. Whatever the flag means is decided by the
        // handler, not by this method.
        result.Success = iface_.drop_partition(args.Db_name, args.Tbl_name, args.Part_vals, args.DeleteData);
      } catch (NoSuchObjectException o1) {
        result.O1 = o1;
      } catch (MetaException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("drop_partition", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Adds Environment_context as a fifth argument after DeleteData. The exception mapping matches
    /// drop_partition_Process.
    /// </summary>
    public void drop_partition_with_environment_context_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      drop_partition_with_environment_context_args args = new drop_partition_with_environment_context_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      drop_partition_with_environment_context_result result = new drop_partition_with_environment_context_result();
      try {
        result.Success = iface_.drop_partition_with_environment_context(args.Db_name, args.Tbl_name, args.Part_vals, args.DeleteData, args.Environment_context);
      } catch (NoSuchObjectException o1) {
        result.O1 = o1;
      } catch (MetaException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("drop_partition_with_environment_context", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Names the partition with Part_name rather than Part_vals. DeleteData and the exception slots
    /// are handled as in drop_partition_Process.
    /// </summary>
    public void drop_partition_by_name_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      drop_partition_by_name_args args = new drop_partition_by_name_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      drop_partition_by_name_result result = new drop_partition_by_name_result();
      try {
        result.Success = iface_.drop_partition_by_name(args.Db_name, args.Tbl_name, args.Part_name, args.DeleteData);
      } catch (NoSuchObjectException o1) {
        result.O1 = o1;
      } catch (MetaException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("drop_partition_by_name", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// The by-name drop with both DeleteData and Environment_context, passed in that order.
    /// </summary>
    public void drop_partition_by_name_with_environment_context_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      drop_partition_by_name_with_environment_context_args args = new drop_partition_by_name_with_environment_context_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      drop_partition_by_name_with_environment_context_result result = new drop_partition_by_name_with_environment_context_result();
      try {
        result.Success = iface_.drop_partition_by_name_with_environment_context(args.Db_name, args.Tbl_name, args.Part_name, args.DeleteData, args.Environment_context);
      } catch (NoSuchObjectException o1) {
        result.O1 = o1;
      } catch (MetaException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("drop_partition_by_name_with_environment_context", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// The whole request is carried in Req. NoSuchObjectException and MetaException map to O1 and
    /// O2, like the other drop handlers.
    /// </summary>
    public void drop_partitions_req_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      drop_partitions_req_args args = new drop_partitions_req_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      drop_partitions_req_result result = new drop_partitions_req_result();
      try {
        result.Success = iface_.drop_partitions_req(args.Req);
      } catch (NoSuchObjectException o1) {
        result.O1 = o1;
      } catch (MetaException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("drop_partitions_req", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Here MetaException is caught first and stored in O1, and NoSuchObjectException goes to O2.
    /// </summary>
    public void get_partition_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      get_partition_args args = new get_partition_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      get_partition_result result = new get_partition_result();
      try {
        // The partition is looked up by Part_vals, and the handler's return value becomes Success.
        result.Success = iface_.get_partition(args.Db_name, args.Tbl_name, args.Part_vals);
      } catch (MetaException o1) {
        result.O1 = o1;
      } catch (NoSuchObjectException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("get_partition", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// The only handler here that maps four exception kinds, O1 through O4, so its result type has
    /// four exception slots.
    /// </summary>
    public void exchange_partition_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      exchange_partition_args args = new exchange_partition_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      exchange_partition_result result = new exchange_partition_result();
      try {
        // Arguments go in source-then-destination order: PartitionSpecs, then source database and
        // table, then destination database and table, matching the handler's parameter order.
        result.Success = iface_.exchange_partition(args.PartitionSpecs, args.Source_db, args.Source_table_name, args.Dest_db, args.Dest_table_name);
      } catch (MetaException o1) {
        result.O1 = o1;
      } catch (NoSuchObjectException o2) {
        result.O2 = o2;
      } catch (InvalidObjectException o3) {
        result.O3 = o3;
      } catch (InvalidInputException o4) {
        result.O4 = o4;
      }
      oprot.WriteMessageBegin(new TMessage("exchange_partition", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Adds User_name and Group_names to the get_partition inputs. The exception slots stay the
    /// same as get_partition_Process, with Meta in O1 and NoSuch in O2.
    /// </summary>
    public void get_partition_with_auth_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      get_partition_with_auth_args args = new get_partition_with_auth_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      get_partition_with_auth_result result = new get_partition_with_auth_result();
      try {
        result.Success = iface_.get_partition_with_auth(args.Db_name, args.Tbl_name, args.Part_vals, args.User_name, args.Group_names);
      } catch (MetaException o1) {
        result.O1 = o1;
      } catch (NoSuchObjectException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("get_partition_with_auth", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Looks up a single partition by Part_name. Exceptions map the same way as in
    /// get_partition_Process.
    /// </summary>
    public void get_partition_by_name_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      get_partition_by_name_args args = new get_partition_by_name_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      get_partition_by_name_result result = new get_partition_by_name_result();
      try {
        result.Success = iface_.get_partition_by_name(args.Db_name, args.Tbl_name, args.Part_name);
      } catch (MetaException o1) {
        result.O1 = o1;
      } catch (NoSuchObjectException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("get_partition_by_name", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Unlike get_partition_Process, NoSuchObjectException goes to O1 and MetaException to O2 here.
    /// </summary>
    public void get_partitions_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      get_partitions_args args = new get_partitions_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      get_partitions_result result = new get_partitions_result();
      try {
        // Max_parts is passed through unchecked, so any limit, including zero or a negative
        // number, is left for the handler to interpret.
        result.Success = iface_.get_partitions(args.Db_name, args.Tbl_name, args.Max_parts);
      } catch (NoSuchObjectException o1) {
        result.O1 = o1;
      } catch (MetaException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("get_partitions", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Combines the get_partitions inputs with User_name and Group_names. The slot order matches
    /// get_partitions_Process.
    /// </summary>
    public void get_partitions_with_auth_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      get_partitions_with_auth_args args = new get_partitions_with_auth_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      get_partitions_with_auth_result result = new get_partitions_with_auth_result();
      try {
        result.Success = iface_.get_partitions_with_auth(args.Db_name, args.Tbl_name, args.Max_parts, args.User_name, args.Group_names);
      } catch (NoSuchObjectException o1) {
        result.O1 = o1;
      } catch (MetaException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("get_partitions_with_auth", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Only MetaException is caught, and it is stored in O2. Any other exception from the handler
    /// leaves this method before WriteMessageBegin, so no reply is written for the call.
    /// </summary>
    public void get_partition_names_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      get_partition_names_args args = new get_partition_names_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      get_partition_names_result result = new get_partition_names_result();
      try {
        // Success receives the handler's list of names directly.
        result.Success = iface_.get_partition_names(args.Db_name, args.Tbl_name, args.Max_parts);
      } catch (MetaException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("get_partition_names", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Filters by Part_vals and caps the count with Max_parts. MetaException goes to O1 and
    /// NoSuchObjectException to O2.
    /// </summary>
    public void get_partitions_ps_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      get_partitions_ps_args args = new get_partitions_ps_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      get_partitions_ps_result result = new get_partitions_ps_result();
      try {
        result.Success = iface_.get_partitions_ps(args.Db_name, args.Tbl_name, args.Part_vals, args.Max_parts);
      } catch (MetaException o1) {
        result.O1 = o1;
      } catch (NoSuchObjectException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("get_partitions_ps", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Takes the most arguments in this set, six in all, with the auth pair coming after Max_parts.
    /// NoSuchObjectException goes to O1 and MetaException to O2.
    /// </summary>
    public void get_partitions_ps_with_auth_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      get_partitions_ps_with_auth_args args = new get_partitions_ps_with_auth_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      get_partitions_ps_with_auth_result result = new get_partitions_ps_with_auth_result();
      try {
        result.Success = iface_.get_partitions_ps_with_auth(args.Db_name, args.Tbl_name, args.Part_vals, args.Max_parts, args.User_name, args.Group_names);
      } catch (NoSuchObjectException o1) {
        result.O1 = o1;
      } catch (MetaException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("get_partitions_ps_with_auth", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// The name-returning counterpart of get_partitions_ps_Process, with the same arguments and the
    /// same slot mapping.
    /// </summary>
    public void get_partition_names_ps_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      get_partition_names_ps_args args = new get_partition_names_ps_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      get_partition_names_ps_result result = new get_partition_names_ps_result();
      try {
        result.Success = iface_.get_partition_names_ps(args.Db_name, args.Tbl_name, args.Part_vals, args.Max_parts);
      } catch (MetaException o1) {
        result.O1 = o1;
      } catch (NoSuchObjectException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("get_partition_names_ps", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// The Filter value is handed to the handler without any parsing or checking here.
    /// </summary>
    public void get_partitions_by_filter_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      get_partitions_by_filter_args args = new get_partitions_by_filter_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      get_partitions_by_filter_result result = new get_partitions_by_filter_result();
      try {
        // Argument order is Db_name, Tbl_name, Filter, then Max_parts, matching the handler's
        // parameter list.
        result.Success = iface_.get_partitions_by_filter(args.Db_name, args.Tbl_name, args.Filter, args.Max_parts);
      } catch (MetaException o1) {
        result.O1 = o1;
      } catch (NoSuchObjectException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("get_partitions_by_filter", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Takes a single Req object. MetaException goes to O1 and NoSuchObjectException to O2.
    /// </summary>
    public void get_partitions_by_expr_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      get_partitions_by_expr_args args = new get_partitions_by_expr_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      get_partitions_by_expr_result result = new get_partitions_by_expr_result();
      try {
        result.Success = iface_.get_partitions_by_expr(args.Req);
      } catch (MetaException o1) {
        result.O1 = o1;
      } catch (NoSuchObjectException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("get_partitions_by_expr", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Names is forwarded as one value. Duplicates or an empty collection are left for the handler
    /// to deal with.
    /// </summary>
    public void get_partitions_by_names_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      get_partitions_by_names_args args = new get_partitions_by_names_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      get_partitions_by_names_result result = new get_partitions_by_names_result();
      try {
        result.Success = iface_.get_partitions_by_names(args.Db_name, args.Tbl_name, args.Names);
      } catch (MetaException o1) {
        result.O1 = o1;
      } catch (NoSuchObjectException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("get_partitions_by_names", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// A void handler, like alter_table_Process. An empty result written back means the change
    /// succeeded.
    /// </summary>
    public void alter_partition_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      alter_partition_args args = new alter_partition_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      alter_partition_result result = new alter_partition_result();
      try {
        iface_.alter_partition(args.Db_name, args.Tbl_name, args.New_part);
      } catch (Syncfusion.Dashboard.ThriftHive.Base.InvalidOperationException o1) {
        result.O1 = o1;
      } catch (MetaException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("alter_partition", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// The batch form takes New_parts, and the exception slots are the same as
    /// alter_partition_Process.
    /// </summary>
    public void alter_partitions_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      alter_partitions_args args = new alter_partitions_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      alter_partitions_result result = new alter_partitions_result();
      try {
        // Because the call returns nothing, a caught exception is the only information the reply
        // can carry besides completion.
        iface_.alter_partitions(args.Db_name, args.Tbl_name, args.New_parts);
      } catch (Syncfusion.Dashboard.ThriftHive.Base.InvalidOperationException o1) {
        result.O1 = o1;
      } catch (MetaException o2) {
        result.O2 = o2;
      }
      oprot.WriteMessageBegin(new TMessage("alter_partitions", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// The single-partition alter with Environment_context added as a fourth argument.
    /// InvalidOperationException goes to O1 and MetaException to O2.
    /// </summary>
    public void alter_partition_with_environment_context_Process(int seqid, TProtocol iprot, TProtocol oprot)
    {
      alter_partition_with_environment_context_args args = new alter_partition_with_environment_context_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      alter_partition_with_environment_context_result result = new alter_partition_with_environment_context_result();
      try {
        iface_.alter_partition_with_environment_context(args.Db_name, args.Tbl_name, args.New_part, args.Environment_context);
      } catch (Syncfusion.Dashboard.ThriftHive.Base.InvalidOperationException o1) {
        result.O1 = o1;
      } catch (MetaException o2) {
        result.O2 = o2;
      }
      // The reply follows the same pattern as every other handler: begin the message with the
      // call's name and seqid, write the result, end the message, then flush.
      oprot.WriteMessageBegin(new TMessage("alter_partition_with_environment_context", TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

  }
}
