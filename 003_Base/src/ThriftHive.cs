/*
 * Connects callers to a remote query service over Thrift. The Client turns each Iface call into a
 * Call message written to the output protocol, then blocks reading the reply. The Processor reads
 * such a message, looks its method name up in processMap_, runs the matching handler and writes a
 * Reply carrying the same sequence id. Each operation has an _args struct for its request fields
 * and a _result struct for either a Success value or a HiveServerException, and both sides use the
 * same field ids (0 for a result value, 1 for the exception or the single argument). Property
 * setters raise the matching __isset flag and Write sends only flagged, non-null fields, so the
 * receiving Read leaves any absent field at its default. Calls on one Client must not overlap:
 * every send must be followed by its recv before the next send, because replies are taken in
 * arrival order.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Holds no state of its own; the nested interface, client, processor and message structs carry all
/// the behavior.
/// </summary>
internal class ThriftHive
{

  public ThriftHive() {
  }


  /// <summary>
  /// The Hive calls are added on top of the base service contract.
  /// </summary>
  public interface Iface : FacebookService.Iface {
    /// <summary>
    /// The Client sends the query text as field 1 of execute_args and returns nothing, raising
    /// HiveServerException when the reply carries one.
    /// </summary>
    void execute(string query);
    /// <summary>
    /// A server handler that returns null reaches the client as a MissingResult
    /// TApplicationException, because a null Success is never written to the reply.
    /// </summary>
    string fetchOne();
    /// <summary>
    /// numRows travels unchanged, with no range check on either side, and a zero-row answer comes
    /// back as an empty list rather than null.
    /// </summary>
    List<string> fetchN(int numRows);
    /// <summary>
    /// Same reply layout as fetchN, but the request carries no parameters.
    /// </summary>
    List<string> fetchAll();
    /// <summary>
    /// getSchema and getThriftSchema both answer with a Schema; only the method name in the message
    /// header tells the server which handler to run.
    /// </summary>
    Schema getSchema();
    Schema getThriftSchema();
    /// <summary>
    /// The status object is rebuilt on the client by HiveClusterStatus's own Read from field 0 of
    /// the reply.
    /// </summary>
    HiveClusterStatus getClusterStatus();
    QueryPlan getQueryPlan();
    /// <summary>
    /// clean has no declared exception: its result struct is empty, and clean_Process does not
    /// catch anything the handler throws.
    /// </summary>
    void clean();
  }

  /// <summary>
  /// Blocking stub over iprot_, oprot_ and seqid_ inherited from the base client; every call writes
  /// a request using seqid_ and then reads whatever reply arrives next on iprot_, so calls from
  /// several threads on one instance would interleave on the shared protocols.
  /// </summary>
  internal class Client : FacebookService.Client, ThriftHive.Iface {
    /// <summary>
    /// Passes the one protocol as both input and output, for a transport that carries requests and
    /// replies in both directions.
    /// </summary>
    public Client(Thrift.Protocol.TProtocol prot) : this(prot, prot)
    {
    }

    public Client(Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) : base(iprot, oprot)
    {
    }

    
    /// <summary>
    /// Synchronous round trip: send_execute writes and flushes the request, then recv_execute
    /// blocks until the reply is read. The two halves are public so a caller can split them, but
    /// each send must be matched by its own recv, in order.
    /// </summary>
    public void execute(string query)
    {
      send_execute(query);
      recv_execute();
    }

    public void send_execute(string query)
    {
      // The header carries the method name the Processor looks up in processMap_, the Call type
      // and the current seqid_, which the server copies into its reply header.
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("execute", Thrift.Protocol.TMessageType.Call, seqid_));
      var args = new execute_args();
      // Assigning through the property raises __isset.query; a null query is still left off the
      // wire because Write also requires a non-null value.
      args.Query = query;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      // Flushing pushes the buffered request out before recv_execute starts waiting; on a buffered
      // transport the request might otherwise stay unsent while the client blocks.
      oprot_.Transport.Flush();
    }

    public void recv_execute()
    {
      // Neither the reply's name nor its SeqID is compared with the request, so a reply is matched
      // to its call only by arrival order.
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      // An Exception-typed message means the server answered at the protocol level, such as the
      // UnknownMethod reply from Process, and its body is a TApplicationException rather than an
      // execute_result.
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        // The message end is consumed before throwing so the input protocol is positioned at the
        // start of the next message.
        iprot_.ReadMessageEnd();
        throw x;
      }
      var result = new execute_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      // execute has no return value, so only the exception slot is checked; a reply struct with no
      // fields counts as success.
      if (result.__isset.ex) {
        throw result.Ex;
      }
      return;
    }

    public string fetchOne()
    {
      send_fetchOne();
      return recv_fetchOne();
    }

    public void send_fetchOne()
    {
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("fetchOne", Thrift.Protocol.TMessageType.Call, seqid_));
      // fetchOne_args has no fields, so the request body is an empty struct holding only the stop
      // marker.
      var args = new fetchOne_args();
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public string recv_fetchOne()
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      var result = new fetchOne_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      // Success is checked before Ex, so a reply that somehow carried both would return the value
      // and ignore the exception.
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.ex) {
        throw result.Ex;
      }
      // Reached when the reply held neither field. For example, a handler that returns null sets
      // isset.success, fetchOne_result.Write skips the null value, and its else-if keeps Ex out
      // too, leaving an empty struct.
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "fetchOne failed: unknown result");
    }

    public List<string> fetchN(int numRows)
    {
      send_fetchN(numRows);
      return recv_fetchN();
    }

    public void send_fetchN(int numRows)
    {
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("fetchN", Thrift.Protocol.TMessageType.Call, seqid_));
      var args = new fetchN_args();
      // NumRows is always assigned here, so field 1 is written even when numRows is 0 or negative.
      args.NumRows = numRows;
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public List<string> recv_fetchN()
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      var result = new fetchN_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      // A zero-row answer arrives as an empty List, because fetchN_result.Read creates the list
      // before reading its elements.
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.ex) {
        throw result.Ex;
      }
      // Same fallback as fetchOne: a reply with neither a list nor an exception, as produced by a
      // handler returning null.
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "fetchN failed: unknown result");
    }

    public List<string> fetchAll()
    {
      send_fetchAll();
      return recv_fetchAll();
    }

    public void send_fetchAll()
    {
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("fetchAll", Thrift.Protocol.TMessageType.Call, seqid_));
      // fetchAll sends an empty argument struct; the server alone decides how many rows make up
      // the answer.
      var args = new fetchAll_args();
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public List<string> recv_fetchAll()
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      var result = new fetchAll_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        // Returns the list built by fetchAll_result.Read, which is empty rather than null when the
        // server sent zero rows.
        return result.Success;
      }
      if (result.__isset.ex) {
        throw result.Ex;
      }
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "fetchAll failed: unknown result");
    }

    public Schema getSchema()
    {
      send_getSchema();
      return recv_getSchema();
    }

    public void send_getSchema()
    {
      // Only this method name separates the request from getThriftSchema; both use empty argument
      // structs and Schema-typed results.
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("getSchema", Thrift.Protocol.TMessageType.Call, seqid_));
      var args = new getSchema_args();
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public Schema recv_getSchema()
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      var result = new getSchema_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.ex) {
        throw result.Ex;
      }
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "getSchema failed: unknown result");
    }

    public Schema getThriftSchema()
    {
      send_getThriftSchema();
      return recv_getThriftSchema();
    }

    public void send_getThriftSchema()
    {
      // The reply is decoded by getThriftSchema_result, whose layout matches getSchema_result
      // exactly.
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("getThriftSchema", Thrift.Protocol.TMessageType.Call, seqid_));
      var args = new getThriftSchema_args();
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public Schema recv_getThriftSchema()
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      var result = new getThriftSchema_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.ex) {
        throw result.Ex;
      }
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "getThriftSchema failed: unknown result");
    }

    public HiveClusterStatus getClusterStatus()
    {
      send_getClusterStatus();
      // Blocks until the cluster status reply or an exception arrives.
      return recv_getClusterStatus();
    }

    public void send_getClusterStatus()
    {
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("getClusterStatus", Thrift.Protocol.TMessageType.Call, seqid_));
      var args = new getClusterStatus_args();
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public HiveClusterStatus recv_getClusterStatus()
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      // getClusterStatus_result.Read creates a fresh HiveClusterStatus and lets its own Read
      // consume the nested struct from field 0.
      var result = new getClusterStatus_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        return result.Success;
      }
      if (result.__isset.ex) {
        throw result.Ex;
      }
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "getClusterStatus failed: unknown result");
    }

    public QueryPlan getQueryPlan()
    {
      send_getQueryPlan();
      return recv_getQueryPlan();
    }

    public void send_getQueryPlan()
    {
      // Like the other no-argument calls, the request body is an empty struct and only the header
      // names the operation.
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("getQueryPlan", Thrift.Protocol.TMessageType.Call, seqid_));
      var args = new getQueryPlan_args();
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public QueryPlan recv_getQueryPlan()
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      var result = new getQueryPlan_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.__isset.success) {
        // A QueryPlan is returned only when field 0 arrived with struct type; a field of any other
        // type is skipped and leads to the MissingResult below.
        return result.Success;
      }
      if (result.__isset.ex) {
        throw result.Ex;
      }
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, "getQueryPlan failed: unknown result");
    }

    public void clean()
    {
      // clean returns nothing, so once recv_clean reads a normal reply the call is complete.
      send_clean();
      recv_clean();
    }

    public void send_clean()
    {
      // The request for clean is an empty struct, like every other call here except execute and
      // fetchN.
      oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("clean", Thrift.Protocol.TMessageType.Call, seqid_));
      var args = new clean_args();
      args.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();
    }

    public void recv_clean()
    {
      Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      // clean_result has no fields; its Read skips whatever fields arrive until the stop marker,
      // and no exception can be raised from the reply body.
      var result = new clean_result();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      return;
    }

  }
  /// <summary>
  /// Dispatches incoming calls by name to the handler given to the constructor. Calls registered by
  /// the base class share the same map.
  /// </summary>
  internal class Processor : FacebookService.Processor, Thrift.TProcessor {
    /// <summary>
    /// Hands iface to the base constructor first, then adds these nine names to the inherited
    /// processMap_; because the assignments run after the base constructor, any entry the base made
    /// under one of these names is replaced.
    /// </summary>
    public Processor(ThriftHive.Iface iface) : base(iface)
    {
      // Kept with the ThriftHive.Iface type so the handler methods below can call the Hive
      // operations directly.
      iface_ = iface;
      processMap_["execute"] = execute_Process;
      processMap_["fetchOne"] = fetchOne_Process;
      processMap_["fetchN"] = fetchN_Process;
      processMap_["fetchAll"] = fetchAll_Process;
      processMap_["getSchema"] = getSchema_Process;
      processMap_["getThriftSchema"] = getThriftSchema_Process;
      processMap_["getClusterStatus"] = getClusterStatus_Process;
      processMap_["getQueryPlan"] = getQueryPlan_Process;
      processMap_["clean"] = clean_Process;
    }

    /// <summary>
    /// Handles exactly one incoming message per call. It is declared new, not override, so code
    /// holding this object as FacebookService.Processor runs the base Process; code calling through
    /// Thrift.TProcessor reaches this one, because the class lists that interface again and
    /// re-implements it.
    /// </summary>
    public new bool Process(Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
      try {
        Thrift.Protocol.TMessage msg = iprot.ReadMessageBegin();
        ProcessFunction fn;
        // TryGetValue sets fn to null when the name is absent, which the following check relies
        // on.
        processMap_.TryGetValue(msg.Name, out fn);
        if (fn == null) {
          // The unknown call's argument struct is skipped and its message end read, so the input
          // stays aligned on the next message.
          Thrift.Protocol.TProtocolUtil.Skip(iprot, Thrift.Protocol.TType.Struct);
          iprot.ReadMessageEnd();
          var x = new Thrift.TApplicationException (Thrift.TApplicationException.ExceptionType.UnknownMethod, "Invalid method name: '"+msg.Name+"'");
          // The error reply reuses the request's name and SeqID with the Exception type, which
          // every recv_ method on the client reads and throws as a TApplicationException.
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(msg.Name, Thrift.Protocol.TMessageType.Exception, msg.SeqID));
          x.Write(oprot);
          oprot.WriteMessageEnd();
          oprot.Transport.Flush();
          // Returns true because the connection can keep serving after an unknown method has been
          // reported.
          return true;
        }
        // The handler reads its own arguments and writes its own reply. Handlers catch only
        // HiveServerException, so any other exception leaves Process uncaught and no reply is
        // written for that seqid.
        fn(msg.SeqID, iprot, oprot);
      } catch (System.IO.IOException) {
        // An IOException from reading or writing returns false so the caller can tell this message
        // was not processed; other exception types are not caught here.
        return false;
      }
      return true;
    }

    /// <summary>
    /// Arguments are read and the message end consumed before the handler runs, so the input is
    /// already positioned at the next message if the handler throws.
    /// </summary>
    public void execute_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
      var args = new execute_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      var result = new execute_result();
      try {
        // args.Query is null when the client left field 1 out, and it is passed on unchanged.
        iface_.execute(args.Query);
      } catch (HiveServerException ex) {
        // A HiveServerException becomes field 1 of the reply, which recv_execute throws on the
        // client; other exception types propagate out of Process.
        result.Ex = ex;
      }
      // The reply echoes the caller's seqid with the Reply type; the client accepts it as long as
      // it is not marked Exception.
      oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("execute", Thrift.Protocol.TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    public void fetchOne_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
      var args = new fetchOne_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      var result = new fetchOne_result();
      try {
        // A null return still sets isset.success, but Write then emits no field at all, so the
        // client gets MissingResult instead of null.
        result.Success = iface_.fetchOne();
      } catch (HiveServerException ex) {
        result.Ex = ex;
      }
      oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("fetchOne", Thrift.Protocol.TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    public void fetchN_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
      var args = new fetchN_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      var result = new fetchN_result();
      try {
        // NumRows is 0 when the client sent no field 1, or sent it with a type other than I32,
        // since Read leaves the int at its default.
        result.Success = iface_.fetchN(args.NumRows);
      } catch (HiveServerException ex) {
        result.Ex = ex;
      }
      oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("fetchN", Thrift.Protocol.TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    public void fetchAll_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
      var args = new fetchAll_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      var result = new fetchAll_result();
      try {
        // The handler's list is sent element by element; a null list goes out as an empty reply,
        // as with fetchOne.
        result.Success = iface_.fetchAll();
      } catch (HiveServerException ex) {
        result.Ex = ex;
      }
      oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("fetchAll", Thrift.Protocol.TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    public void getSchema_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
      var args = new getSchema_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      var result = new getSchema_result();
      try {
        // A thrown HiveServerException replaces the Schema in the reply; a successful call with a
        // null Schema again yields an empty reply struct.
        result.Success = iface_.getSchema();
      } catch (HiveServerException ex) {
        result.Ex = ex;
      }
      oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("getSchema", Thrift.Protocol.TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    public void getThriftSchema_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
      var args = new getThriftSchema_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      var result = new getThriftSchema_result();
      try {
        result.Success = iface_.getThriftSchema();
      } catch (HiveServerException ex) {
        result.Ex = ex;
      }
      oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("getThriftSchema", Thrift.Protocol.TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    public void getClusterStatus_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
      var args = new getClusterStatus_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      var result = new getClusterStatus_result();
      try {
        // The returned status is written as a nested struct at field 0 by HiveClusterStatus's own
        // Write.
        result.Success = iface_.getClusterStatus();
      } catch (HiveServerException ex) {
        result.Ex = ex;
      }
      oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("getClusterStatus", Thrift.Protocol.TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    public void getQueryPlan_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
      var args = new getQueryPlan_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      var result = new getQueryPlan_result();
      try {
        // Same pattern as the other struct-returning handlers: the value goes into field 0, a
        // HiveServerException into field 1.
        result.Success = iface_.getQueryPlan();
      } catch (HiveServerException ex) {
        result.Ex = ex;
      }
      oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("getQueryPlan", Thrift.Protocol.TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    public void clean_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
      var args = new clean_args();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      var result = new clean_result();
      // No try block here: any exception from the handler propagates out of Process, and no reply
      // is written for this seqid.
      iface_.clean();
      oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("clean", Thrift.Protocol.TMessageType.Reply, seqid)); 
      result.Write(oprot);
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
    }

    /// <summary>
    /// Set once in the constructor and read by every handler method above.
    /// </summary>
    private ThriftHive.Iface iface_;
  }


  /// <summary>
  /// Request struct for execute: one optional string at field id 1.
  /// </summary>
  [Serializable]
  internal class execute_args : Thrift.Protocol.TBase
  {
    private string _query;

    public string Query
    {
      get
      {
        return _query;
      }
      set
      {
        // Setting through the property is what marks the field present; assigning _query directly
        // would leave it unsent by Write.
        __isset.query = true;
        this._query = value;
      }
    }


    /// <summary>
    /// Public and value-typed, so every flag starts false and can be changed directly without
    /// touching the stored value.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool query;
    }

    public execute_args() {
    }

    /// <summary>
    /// Reads fields until the Stop marker. Field 1 is taken only when its wire type is String; any
    /// other type or unknown id is skipped, so extra or mismatched fields from a sender do not stop
    /// decoding.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == Thrift.Protocol.TType.String) {
              // Goes through the setter, so a received query is flagged present and would be
              // written again if the struct were re-sent.
              Query = iprot.ReadString();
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
      var struc = new Thrift.Protocol.TStruct("execute_args");
      oprot.WriteStructBegin(struc);
      var field = new Thrift.Protocol.TField();
      // Both checks must pass: a null Query is left out even when flagged, and an unflagged value
      // is left out as well.
      if (Query != null && __isset.query) {
        field.Name = "query";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(Query);
        oprot.WriteFieldEnd();
      }
      // The stop marker closes the struct and is what the receiving Read loop breaks on.
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      var __sb = new System.Text.StringBuilder("execute_args(");
      __sb.Append("Query: ");
      // StringBuilder.Append with a null string adds nothing, so an unset query prints as
      // "execute_args(Query: )".
      __sb.Append(this.Query);
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /// <summary>
  /// Reply struct for execute: no result value, only an optional HiveServerException at field id 1.
  /// </summary>
  [Serializable]
  internal class execute_result : Thrift.Protocol.TBase
  {
    private HiveServerException _ex;

    public HiveServerException Ex
    {
      get
      {
        return _ex;
      }
      set
      {
        __isset.ex = true;
        this._ex = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool ex;
    }

    public execute_result() {
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              // A new exception object is created and filled by its own Read from the nested
              // struct.
              Ex = new HiveServerException();
              Ex.Read(iprot);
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
      var struc = new Thrift.Protocol.TStruct("execute_result");
      oprot.WriteStructBegin(struc);
      var field = new Thrift.Protocol.TField();

      // Only a flagged, non-null Ex is written; otherwise the body is an empty struct, which
      // recv_execute treats as success.
      if (this.__isset.ex && this.Ex != null) {
        field.Name = "Ex";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        this.Ex.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      var __sb = new System.Text.StringBuilder("execute_result(");
      __sb.Append("Ex: ");
      __sb.Append(this.Ex== null ? "<null>" : this.Ex.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /// <summary>
  /// Empty request struct: Write sends only the stop marker and Read skips any field it meets.
  /// </summary>
  [Serializable]
  internal class fetchOne_args : Thrift.Protocol.TBase
  {
    public fetchOne_args() {
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          // With no known fields, every field that arrives is skipped until Stop.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      var struc = new Thrift.Protocol.TStruct("fetchOne_args");
      oprot.WriteStructBegin(struc);
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      var __sb = new System.Text.StringBuilder("fetchOne_args(");
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /// <summary>
  /// Reply struct for fetchOne: field 0 holds the string row, field 1 the HiveServerException, and
  /// Write sends at most one of them.
  /// </summary>
  [Serializable]
  internal class fetchOne_result : Thrift.Protocol.TBase
  {
    private string _success;
    private HiveServerException _ex;

    public string Success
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

    public HiveServerException Ex
    {
      get
      {
        return _ex;
      }
      set
      {
        __isset.ex = true;
        this._ex = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool success;
      public bool ex;
    }

    public fetchOne_result() {
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          // In each result struct that has a value, id 0 is that value's slot and id 1 the
          // declared exception.
          case 0:
            if (field.Type == Thrift.Protocol.TType.String) {
              Success = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 1:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Ex = new HiveServerException();
              Ex.Read(iprot);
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
      var struc = new Thrift.Protocol.TStruct("fetchOne_result");
      oprot.WriteStructBegin(struc);
      var field = new Thrift.Protocol.TField();

      // Success takes precedence: when it is flagged Ex is never written, and a flagged but null
      // Success leaves the struct empty. So a handler returning null makes the client throw
      // MissingResult.
      if (this.__isset.success) {
        if (Success != null) {
          field.Name = "Success";
          field.Type = Thrift.Protocol.TType.String;
          field.ID = 0;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Success);
          oprot.WriteFieldEnd();
        }
      } else if (this.__isset.ex && this.Ex != null) {
        field.Name = "Ex";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        this.Ex.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      var __sb = new System.Text.StringBuilder("fetchOne_result(");
      __sb.Append("Success: ");
      // A null Success appends nothing, so it prints as "Success: " rather than "<null>".
      __sb.Append(this.Success);
      __sb.Append(",Ex: ");
      __sb.Append(this.Ex== null ? "<null>" : this.Ex.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /// <summary>
  /// Request struct for fetchN: a single 32-bit row count at field id 1.
  /// </summary>
  [Serializable]
  internal class fetchN_args : Thrift.Protocol.TBase
  {
    private int _numRows;

    public int NumRows
    {
      get
      {
        return _numRows;
      }
      set
      {
        // The flag is needed because an int has no null; without it an unset count could not be
        // told from 0.
        __isset.numRows = true;
        this._numRows = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool numRows;
    }

    public fetchN_args() {
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 1:
            // A count sent with any wire type other than I32 is skipped, leaving NumRows at 0 and
            // unflagged.
            if (field.Type == Thrift.Protocol.TType.I32) {
              NumRows = iprot.ReadI32();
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
      var struc = new Thrift.Protocol.TStruct("fetchN_args");
      oprot.WriteStructBegin(struc);
      var field = new Thrift.Protocol.TField();
      // Written whenever flagged, with no range check, so a count of 0 or a negative count reaches
      // the server unchanged.
      if (__isset.numRows) {
        field.Name = "numRows";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(NumRows);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      var __sb = new System.Text.StringBuilder("fetchN_args(");
      __sb.Append("NumRows: ");
      __sb.Append(this.NumRows);
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /// <summary>
  /// Reply struct for fetchN: a list of strings at field 0 or a HiveServerException at field 1.
  /// </summary>
  [Serializable]
  internal class fetchN_result : Thrift.Protocol.TBase
  {
    private List<string> _success;
    private HiveServerException _ex;

    public List<string> Success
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

    public HiveServerException Ex
    {
      get
      {
        return _ex;
      }
      set
      {
        __isset.ex = true;
        this._ex = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool success;
      public bool ex;
    }

    public fetchN_result() {
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 0:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // The list is created before its elements are read, so a zero-length list arrives
                // as an empty List rather than null.
                Success = new List<string>();
                // The header gives the element count: a header of 3 makes the loop read exactly
                // three strings. Each element is read as a string without checking the element
                // type named in the header.
                Thrift.Protocol.TList _list0 = iprot.ReadListBegin();
                for( int _i1 = 0; _i1 < _list0.Count; ++_i1)
                {
                  string _elem2;
                  _elem2 = iprot.ReadString();
                  Success.Add(_elem2);
                }
                // Consumes the list end so the following ReadFieldEnd lines up with the field
                // boundary.
                iprot.ReadListEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 1:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Ex = new HiveServerException();
              Ex.Read(iprot);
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
      var struc = new Thrift.Protocol.TStruct("fetchN_result");
      oprot.WriteStructBegin(struc);
      var field = new Thrift.Protocol.TField();

      if (this.__isset.success) {
        if (Success != null) {
          field.Name = "Success";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 0;
          oprot.WriteFieldBegin(field);
          {
            // The header declares String elements and the current Count, and the loop then writes
            // that many strings; changing the list during the loop would make foreach throw.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.String, Success.Count));
            foreach (string _iter3 in Success)
            {
              oprot.WriteString(_iter3);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
      } else if (this.__isset.ex && this.Ex != null) {
        field.Name = "Ex";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        this.Ex.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      var __sb = new System.Text.StringBuilder("fetchN_result(");
      __sb.Append("Success: ");
      // Append(object) calls List<string>.ToString, which gives the type name rather than the
      // rows.
      __sb.Append(this.Success);
      __sb.Append(",Ex: ");
      __sb.Append(this.Ex== null ? "<null>" : this.Ex.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /// <summary>
  /// Empty request struct; fetchAll carries no parameters.
  /// </summary>
  [Serializable]
  internal class fetchAll_args : Thrift.Protocol.TBase
  {
    public fetchAll_args() {
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      var struc = new Thrift.Protocol.TStruct("fetchAll_args");
      oprot.WriteStructBegin(struc);
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      var __sb = new System.Text.StringBuilder("fetchAll_args(");
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /// <summary>
  /// Same layout and rules as fetchN_result: a string list at field 0 or a HiveServerException at
  /// field 1.
  /// </summary>
  [Serializable]
  internal class fetchAll_result : Thrift.Protocol.TBase
  {
    private List<string> _success;
    private HiveServerException _ex;

    public List<string> Success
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

    public HiveServerException Ex
    {
      get
      {
        return _ex;
      }
      set
      {
        __isset.ex = true;
        this._ex = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool success;
      public bool ex;
    }

    public fetchAll_result() {
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 0:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // As in fetchN_result, creating the list first makes zero rows decode as an empty
                // list.
                Success = new List<string>();
                Thrift.Protocol.TList _list4 = iprot.ReadListBegin();
                for( int _i5 = 0; _i5 < _list4.Count; ++_i5)
                {
                  string _elem6;
                  _elem6 = iprot.ReadString();
                  Success.Add(_elem6);
                }
                iprot.ReadListEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 1:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Ex = new HiveServerException();
              Ex.Read(iprot);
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
      var struc = new Thrift.Protocol.TStruct("fetchAll_result");
      oprot.WriteStructBegin(struc);
      var field = new Thrift.Protocol.TField();

      // A flagged null list is written as nothing, and the else-if then keeps Ex out as well.
      if (this.__isset.success) {
        if (Success != null) {
          field.Name = "Success";
          field.Type = Thrift.Protocol.TType.List;
          field.ID = 0;
          oprot.WriteFieldBegin(field);
          {
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.String, Success.Count));
            foreach (string _iter7 in Success)
            {
              oprot.WriteString(_iter7);
            }
            oprot.WriteListEnd();
          }
          oprot.WriteFieldEnd();
        }
      } else if (this.__isset.ex && this.Ex != null) {
        field.Name = "Ex";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        this.Ex.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      var __sb = new System.Text.StringBuilder("fetchAll_result(");
      __sb.Append("Success: ");
      __sb.Append(this.Success);
      __sb.Append(",Ex: ");
      __sb.Append(this.Ex== null ? "<null>" : this.Ex.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /// <summary>
  /// Empty request struct for getSchema.
  /// </summary>
  [Serializable]
  internal class getSchema_args : Thrift.Protocol.TBase
  {
    public getSchema_args() {
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      var struc = new Thrift.Protocol.TStruct("getSchema_args");
      oprot.WriteStructBegin(struc);
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      var __sb = new System.Text.StringBuilder("getSchema_args(");
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /// <summary>
  /// Reply struct for getSchema: a Schema at field 0 or a HiveServerException at field 1, both sent
  /// as nested structs.
  /// </summary>
  [Serializable]
  internal class getSchema_result : Thrift.Protocol.TBase
  {
    private Schema _success;
    private HiveServerException _ex;

    public Schema Success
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

    public HiveServerException Ex
    {
      get
      {
        return _ex;
      }
      set
      {
        __isset.ex = true;
        this._ex = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool success;
      public bool ex;
    }

    public getSchema_result() {
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 0:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              // A new Schema is built and its own Read consumes the nested struct; a field 0 of
              // any other wire type is skipped and leaves Success unset.
              Success = new Schema();
              Success.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 1:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Ex = new HiveServerException();
              Ex.Read(iprot);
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
      var struc = new Thrift.Protocol.TStruct("getSchema_result");
      oprot.WriteStructBegin(struc);
      var field = new Thrift.Protocol.TField();

      if (this.__isset.success) {
        if (Success != null) {
          field.Name = "Success";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 0;
          oprot.WriteFieldBegin(field);
          // The nested Schema writes itself between this field's begin and end markers.
          this.Success.Write(oprot);
          oprot.WriteFieldEnd();
        }
      } else if (this.__isset.ex && this.Ex != null) {
        field.Name = "Ex";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        this.Ex.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      var __sb = new System.Text.StringBuilder("getSchema_result(");
      __sb.Append("Success: ");
      // Unlike the string and list fields above, struct fields print "<null>" when absent.
      __sb.Append(this.Success== null ? "<null>" : this.Success.ToString());
      __sb.Append(",Ex: ");
      __sb.Append(this.Ex== null ? "<null>" : this.Ex.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /// <summary>
  /// Empty request struct for getThriftSchema.
  /// </summary>
  [Serializable]
  internal class getThriftSchema_args : Thrift.Protocol.TBase
  {
    public getThriftSchema_args() {
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      var struc = new Thrift.Protocol.TStruct("getThriftSchema_args");
      oprot.WriteStructBegin(struc);
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      var __sb = new System.Text.StringBuilder("getThriftSchema_args(");
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /// <summary>
  /// Same layout as getSchema_result; only the struct name passed to WriteStructBegin differs.
  /// </summary>
  [Serializable]
  internal class getThriftSchema_result : Thrift.Protocol.TBase
  {
    private Schema _success;
    private HiveServerException _ex;

    public Schema Success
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

    public HiveServerException Ex
    {
      get
      {
        return _ex;
      }
      set
      {
        __isset.ex = true;
        this._ex = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool success;
      public bool ex;
    }

    public getThriftSchema_result() {
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 0:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Success = new Schema();
              Success.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 1:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Ex = new HiveServerException();
              Ex.Read(iprot);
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
      var struc = new Thrift.Protocol.TStruct("getThriftSchema_result");
      oprot.WriteStructBegin(struc);
      var field = new Thrift.Protocol.TField();

      if (this.__isset.success) {
        if (Success != null) {
          field.Name = "Success";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 0;
          oprot.WriteFieldBegin(field);
          this.Success.Write(oprot);
          oprot.WriteFieldEnd();
        }
      } else if (this.__isset.ex && this.Ex != null) {
        field.Name = "Ex";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        this.Ex.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      var __sb = new System.Text.StringBuilder("getThriftSchema_result(");
      __sb.Append("Success: ");
      __sb.Append(this.Success== null ? "<null>" : this.Success.ToString());
      __sb.Append(",Ex: ");
      __sb.Append(this.Ex== null ? "<null>" : this.Ex.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /// <summary>
  /// Empty request struct for getClusterStatus.
  /// </summary>
  [Serializable]
  internal class getClusterStatus_args : Thrift.Protocol.TBase
  {
    public getClusterStatus_args() {
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      var struc = new Thrift.Protocol.TStruct("getClusterStatus_args");
      oprot.WriteStructBegin(struc);
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      var __sb = new System.Text.StringBuilder("getClusterStatus_args(");
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /// <summary>
  /// Reply struct for getClusterStatus: a HiveClusterStatus at field 0 or a HiveServerException at
  /// field 1.
  /// </summary>
  [Serializable]
  internal class getClusterStatus_result : Thrift.Protocol.TBase
  {
    private HiveClusterStatus _success;
    private HiveServerException _ex;

    public HiveClusterStatus Success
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

    public HiveServerException Ex
    {
      get
      {
        return _ex;
      }
      set
      {
        __isset.ex = true;
        this._ex = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool success;
      public bool ex;
    }

    public getClusterStatus_result() {
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 0:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Success = new HiveClusterStatus();
              Success.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 1:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Ex = new HiveServerException();
              Ex.Read(iprot);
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
      var struc = new Thrift.Protocol.TStruct("getClusterStatus_result");
      oprot.WriteStructBegin(struc);
      var field = new Thrift.Protocol.TField();

      // Same precedence as the other results: a flagged Success suppresses Ex even when Success
      // itself is null.
      if (this.__isset.success) {
        if (Success != null) {
          field.Name = "Success";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 0;
          oprot.WriteFieldBegin(field);
          this.Success.Write(oprot);
          oprot.WriteFieldEnd();
        }
      } else if (this.__isset.ex && this.Ex != null) {
        field.Name = "Ex";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        this.Ex.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      var __sb = new System.Text.StringBuilder("getClusterStatus_result(");
      __sb.Append("Success: ");
      __sb.Append(this.Success== null ? "<null>" : this.Success.ToString());
      __sb.Append(",Ex: ");
      __sb.Append(this.Ex== null ? "<null>" : this.Ex.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /// <summary>
  /// Empty request struct for getQueryPlan.
  /// </summary>
  [Serializable]
  internal class getQueryPlan_args : Thrift.Protocol.TBase
  {
    public getQueryPlan_args() {
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      var struc = new Thrift.Protocol.TStruct("getQueryPlan_args");
      oprot.WriteStructBegin(struc);
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      var __sb = new System.Text.StringBuilder("getQueryPlan_args(");
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /// <summary>
  /// Reply struct for getQueryPlan: a QueryPlan at field 0 or a HiveServerException at field 1.
  /// </summary>
  [Serializable]
  internal class getQueryPlan_result : Thrift.Protocol.TBase
  {
    private QueryPlan _success;
    private HiveServerException _ex;

    public QueryPlan Success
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

    public HiveServerException Ex
    {
      get
      {
        return _ex;
      }
      set
      {
        __isset.ex = true;
        this._ex = value;
      }
    }


    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool success;
      public bool ex;
    }

    public getQueryPlan_result() {
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          case 0:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              // The QueryPlan object decodes its own nested fields; this loop only picks it out by
              // id and wire type.
              Success = new QueryPlan();
              Success.Read(iprot);
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 1:
            if (field.Type == Thrift.Protocol.TType.Struct) {
              Ex = new HiveServerException();
              Ex.Read(iprot);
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
      var struc = new Thrift.Protocol.TStruct("getQueryPlan_result");
      oprot.WriteStructBegin(struc);
      var field = new Thrift.Protocol.TField();

      if (this.__isset.success) {
        if (Success != null) {
          field.Name = "Success";
          field.Type = Thrift.Protocol.TType.Struct;
          field.ID = 0;
          oprot.WriteFieldBegin(field);
          this.Success.Write(oprot);
          oprot.WriteFieldEnd();
        }
      } else if (this.__isset.ex && this.Ex != null) {
        field.Name = "Ex";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        this.Ex.Write(oprot);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      var __sb = new System.Text.StringBuilder("getQueryPlan_result(");
      __sb.Append("Success: ");
      __sb.Append(this.Success== null ? "<null>" : this.Success.ToString());
      __sb.Append(",Ex: ");
      __sb.Append(this.Ex== null ? "<null>" : this.Ex.ToString());
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /// <summary>
  /// Empty request struct for clean.
  /// </summary>
  [Serializable]
  internal class clean_args : Thrift.Protocol.TBase
  {
    public clean_args() {
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      var struc = new Thrift.Protocol.TStruct("clean_args");
      oprot.WriteStructBegin(struc);
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      var __sb = new System.Text.StringBuilder("clean_args(");
      __sb.Append(")");
      return __sb.ToString();
    }

  }


  /// <summary>
  /// Empty reply struct: clean has neither a return value nor a declared exception, so Write sends
  /// only the stop marker.
  /// </summary>
  [Serializable]
  internal class clean_result : Thrift.Protocol.TBase
  {
    public clean_result() {
    }

    public void Read (Thrift.Protocol.TProtocol iprot)
    {
      iprot.ReadStructBegin();
      while (true)
      {
        Thrift.Protocol.TField field = iprot.ReadFieldBegin();
        if (field.Type == Thrift.Protocol.TType.Stop) { 
          break;
        }
        switch (field.ID)
        {
          // Any field that arrives is skipped, so a reply carrying extra fields still decodes
          // without error.
          default: 
            Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            break;
        }
        iprot.ReadFieldEnd();
      }
      iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
      var struc = new Thrift.Protocol.TStruct("clean_result");
      oprot.WriteStructBegin(struc);
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    public override string ToString() {
      var __sb = new System.Text.StringBuilder("clean_result(");
      __sb.Append(")");
      return __sb.ToString();
    }

  }

}
