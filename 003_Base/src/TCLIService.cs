/*
 * Implements the client and server sides of five HiveServer2 calls over Thrift messages. On the
 * client, each typed method goes through Call, which numbers the message with the next sequence
 * id, wraps the request in Args, flushes the transport and then reads the reply into Result on the
 * input protocol. The reply is read straight after the request, and its sequence id is not
 * compared with the one sent. On the server, Processor looks up the incoming message name and runs
 * a lambda that reads the Args, calls the handler and returns the response. That response is
 * written back under the incoming name and sequence id.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// The HiveServer2 service: its contract, client stub and server dispatcher, with the calls the
/// Hive client makes. Each call sends one request struct as argument 1 ("req") and reads the
/// response struct from result field 0 ("success").
/// </summary>
internal class TCLIService
{
  /// <summary>
  /// The operations shared by Client and Processor. A server implementation receives the decoded
  /// request and returns the response struct. A null return goes out as a result with no success
  /// field, and the client then raises MissingResult.
  /// </summary>
  public interface Iface {
    TOpenSessionResp OpenSession(TOpenSessionReq req);
    TCloseSessionResp CloseSession(TCloseSessionReq req);
    TExecuteStatementResp ExecuteStatement(TExecuteStatementReq req);
    TFetchResultsResp FetchResults(TFetchResultsReq req);
    TGetResultSetMetadataResp GetResultSetMetadata(TGetResultSetMetadataReq req);
  }

  /// <summary>
  /// The argument struct of every call: field 1 holds the request.
  /// </summary>
  private class Args<T> : TBase where T : TBase, new()
  {
    /// <summary>
    /// Left null when field 1 is absent or has another type. In that case ReadArgs passes null on
    /// to the handler.
    /// </summary>
    public T Req;

    public void Read(TProtocol iprot) {
      TCLIWire.ReadFields(iprot, f => {
        if (f.ID != 1 || f.Type != TType.Struct) return false;
        Req = TCLIWire.ReadStruct<T>(iprot);
        return true;
      });
    }

    /// <summary>
    /// A null Req is left out, because WriteStructField skips nulls, so the server receives an
    /// empty args struct.
    /// </summary>
    public void Write(TProtocol oprot) {
      TCLIWire.WriteStruct(oprot, "args", () => TCLIWire.WriteStructField(oprot, "req", 1, Req));
    }
  }

  /// <summary>
  /// The result struct of every call: field 0 holds the response.
  /// </summary>
  private class Result<T> : TBase where T : TBase, new()
  {
    /// <summary>
    /// Null after Read when the reply had no struct in field 0. Call turns that into a
    /// MissingResult exception.
    /// </summary>
    public T Success;

    public void Read(TProtocol iprot) {
      TCLIWire.ReadFields(iprot, f => {
        if (f.ID != 0 || f.Type != TType.Struct) return false;
        Success = TCLIWire.ReadStruct<T>(iprot);
        return true;
      });
    }

    public void Write(TProtocol oprot) {
      TCLIWire.WriteStruct(oprot, "result", () => TCLIWire.WriteStructField(oprot, "success", 0, Success));
    }
  }

  internal class Client : Iface {
    private readonly TProtocol iprot_;
    private readonly TProtocol oprot_;
    /// <summary>
    /// Starts at 0 and is pre-incremented, so the first call sends sequence id 1 and the second
    /// sends 2. The count belongs to this Client instance.
    /// </summary>
    private int seqid_;

    /// <summary>
    /// Uses one protocol for both directions, the usual setup over a single transport.
    /// </summary>
    public Client(TProtocol prot) : this(prot, prot)
    {
    }

    public Client(TProtocol iprot, TProtocol oprot)
    {
      iprot_ = iprot;
      oprot_ = oprot;
    }

    public TOpenSessionResp OpenSession(TOpenSessionReq req) {
      return Call<TOpenSessionReq, TOpenSessionResp>("OpenSession", req);
    }

    public TCloseSessionResp CloseSession(TCloseSessionReq req) {
      return Call<TCloseSessionReq, TCloseSessionResp>("CloseSession", req);
    }

    public TExecuteStatementResp ExecuteStatement(TExecuteStatementReq req) {
      return Call<TExecuteStatementReq, TExecuteStatementResp>("ExecuteStatement", req);
    }

    public TFetchResultsResp FetchResults(TFetchResultsReq req) {
      return Call<TFetchResultsReq, TFetchResultsResp>("FetchResults", req);
    }

    public TGetResultSetMetadataResp GetResultSetMetadata(TGetResultSetMetadataReq req) {
      return Call<TGetResultSetMetadataReq, TGetResultSetMetadataResp>("GetResultSetMetadata", req);
    }

    /// <summary>
    /// Sends the request, then blocks for the reply; an error reply is thrown as the
    /// TApplicationException it carries.
    /// </summary>
    private TResp Call<TReq, TResp>(string name, TReq req) where TReq : TBase, new() where TResp : TBase, new() {
      // The header, args struct and end marker are written before Flush. With a buffering
      // transport, such as a framed one, nothing reaches the server until that Flush.
      oprot_.WriteMessageBegin(new TMessage(name, TMessageType.Call, ++seqid_));
      new Args<TReq> { Req = req }.Write(oprot_);
      oprot_.WriteMessageEnd();
      oprot_.Transport.Flush();

      // Blocks until the server replies. An Exception message carries a TApplicationException in
      // place of a result struct. The end marker is still consumed before the throw, so the
      // protocol sits at the start of the next message.
      TMessage msg = iprot_.ReadMessageBegin();
      if (msg.Type == TMessageType.Exception) {
        Thrift.TApplicationException x = Thrift.TApplicationException.Read(iprot_);
        iprot_.ReadMessageEnd();
        throw x;
      }
      var result = new Result<TResp>();
      result.Read(iprot_);
      iprot_.ReadMessageEnd();
      if (result.Success != null)
        return result.Success;
      throw new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.MissingResult, name + " failed: unknown result");
    }
  }

  /// <summary>
  /// Dispatches incoming calls by name to the handler given to the constructor. An unknown name
  /// is answered with an UnknownMethod error, and a handler failure with an InternalError.
  /// </summary>
  internal class Processor : Thrift.TProcessor {
    /// <summary>
    /// Keyed by the exact, case-sensitive message name. Each entry reads the rest of the incoming
    /// message itself, through ReadArgs, before calling the handler.
    /// </summary>
    private readonly Dictionary<string, Func<TProtocol, TBase>> processMap_ = new Dictionary<string, Func<TProtocol, TBase>>();

    public Processor(Iface iface)
    {
      processMap_["OpenSession"] = p => iface.OpenSession(ReadArgs<TOpenSessionReq>(p));
      processMap_["CloseSession"] = p => iface.CloseSession(ReadArgs<TCloseSessionReq>(p));
      processMap_["ExecuteStatement"] = p => iface.ExecuteStatement(ReadArgs<TExecuteStatementReq>(p));
      processMap_["FetchResults"] = p => iface.FetchResults(ReadArgs<TFetchResultsReq>(p));
      processMap_["GetResultSetMetadata"] = p => iface.GetResultSetMetadata(ReadArgs<TGetResultSetMetadataReq>(p));
    }

    /// <summary>
    /// Consumes the args struct and the message end before returning. This means the whole request
    /// has been read by the time the handler runs and its response is written.
    /// </summary>
    private static T ReadArgs<T>(TProtocol iprot) where T : TBase, new() {
      var args = new Args<T>();
      args.Read(iprot);
      iprot.ReadMessageEnd();
      return args.Req;
    }

    public bool Process(TProtocol iprot, TProtocol oprot) {
      TMessage msg = iprot.ReadMessageBegin();
      Func<TProtocol, TBase> fn;
      TBase response = null;
      Thrift.TApplicationException error = null;
      // The arguments of an unknown method are skipped as one struct, so the following message on
      // the stream still starts at a message header.
      if (!processMap_.TryGetValue(msg.Name, out fn)) {
        TProtocolUtil.Skip(iprot, TType.Struct);
        iprot.ReadMessageEnd();
        error = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.UnknownMethod, "Invalid method name: '" + msg.Name + "'");
      } else {
        try {
          response = fn(iprot);
        } catch (Exception ex) when (!(ex is Thrift.Transport.TTransportException)) {
          error = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError, ex.Message);
        }
      }
      if (error != null) {
        // The reply reuses the caller's method name and sequence id, so both an error and a normal
        // result answer that exact request.
        oprot.WriteMessageBegin(new TMessage(msg.Name, TMessageType.Exception, msg.SeqID));
        error.Write(oprot);
      } else {
        oprot.WriteMessageBegin(new TMessage(msg.Name, TMessageType.Reply, msg.SeqID));
        TCLIWire.WriteStruct(oprot, "result", () => TCLIWire.WriteStructField(oprot, "success", 0, response));
      }
      oprot.WriteMessageEnd();
      oprot.Transport.Flush();
      // Returns true for every message, error replies included.
      return true;
    }
  }
}
